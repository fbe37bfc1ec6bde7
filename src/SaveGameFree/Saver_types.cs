using System;

namespace SaveGameFree
{
    /// <summary>
    /// Data Type
    /// </summary>
    public enum FormatType
    {
        /// <summary>
        /// Passed to Saver.Initialize, and both scenes choose JSON.
        /// </summary>
        Binary,
        JSON,
        XML
    };

    /// <summary>
    /// File Type
    /// </summary>
    public enum PathType
    {
        PersistentDataPath,
        DataPath,
        StreamingAssetsPath
    };
}
