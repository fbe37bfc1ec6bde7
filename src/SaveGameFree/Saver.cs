using System;
using System.IO;
using UnityEngine;

namespace SaveGameFree
{
    /// <summary>
    /// Saves objects to files under Application.persistentDataPath and loads them back. JSON is the
    /// only format the game asks for.
    /// </summary>
    public static class Saver
    {
        public static event Action<object> OnSaved;
        public static event Action<object> OnLoaded;

        static ISerializer serializer = new JSONSerializer();

        public static void Initialize(FormatType formatType)
        {
            serializer = new JSONSerializer();
        }

        public static void Save<T>(T obj, string fileName)
        {
            serializer.Serialize(obj, Path.Combine(Application.persistentDataPath, fileName));

            if (OnSaved != null)
                OnSaved(obj);
        }

        public static T Load<T>(string fileName)
        {
            T obj = serializer.Deserialize<T>(Path.Combine(Application.persistentDataPath, fileName));

            if (OnLoaded != null)
                OnLoaded(obj);

            return obj;
        }
    }

    /// <summary>
    /// Writes JsonUtility's JSON; a file not written yet reads as a fresh object with empty lists.
    /// </summary>
    public class JSONSerializer : ISerializer
    {
        public void Serialize(object obj, string filePath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, JsonUtility.ToJson(obj));
        }

        public T Deserialize<T>(string filePath)
        {
            string json = File.Exists(filePath) ? File.ReadAllText(filePath) : "{}";
            return JsonUtility.FromJson<T>(json);
        }
    }
}
