using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Each test starts the host in a fresh data folder; the lines printed are kept.</summary>
public abstract class Play
{
    protected readonly StringWriter Screen = new StringWriter();

    protected Play()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Engine.Output = Screen;
    }

    protected static string TextOf(string name)
    {
        GameObject g = Host.Find(name);
        return g.GetComponent<Text>() != null ? g.GetComponent<Text>().text : g.GetComponent<InputField>().text;
    }
}
