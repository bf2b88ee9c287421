// Stand-in for the FileBrowser plug-in, an OnGUI file picker over the real file system. It starts
// in the player's data folder (Application.dataPath), where the frame logs are written. Each draw()
// shows the current folder's path, a ".." button to its parent, a button to its root, its folders
// (DirectoryInformation) and its files (FileInformation), sorted by name; a folder's button enters
// it, a file's button chooses it: outputFile is set and draw() returns true in that pass.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class FileBrowser
{
    public GUISkin guiSkin;
    public Texture2D fileTexture;
    public Texture2D directoryTexture;
    public Texture2D backTexture;
    public Texture2D driveTexture;
    public FileInfo outputFile;

    DirectoryInfo current = new DirectoryInfo(Application.dataPath);

    /// <summary>Draws the browser in this OnGUI pass; true in the pass a file is chosen (outputFile).</summary>
    public bool draw()
    {
        GUISkin skin = GUI.skin;
        if (guiSkin != null) GUI.skin = guiSkin;

        bool chosen = false;
        DirectoryInfo next = null;
        GUILayout.Label(new GUIContent(current.FullName));
        if (current.Parent != null && GUILayout.Button(new GUIContent("..", backTexture))) next = current.Parent;
        if (current.Parent != null && GUILayout.Button(new GUIContent(current.Root.FullName, driveTexture))) next = current.Root;
        foreach (DirectoryInfo d in Entries(current.GetDirectories))
            if (new DirectoryInformation(d, directoryTexture).button()) next = d;
        foreach (FileInfo f in Entries(current.GetFiles))
            if (new FileInformation(f, fileTexture).button()) { outputFile = f; chosen = true; }
        if (next != null) current = next;

        GUI.skin = skin;
        return chosen;
    }

    // The folder's entries by name; none if it cannot be read (gone, or no permission).
    static T[] Entries<T>(Func<T[]> list) where T : FileSystemInfo
    {
        try { return list().OrderBy(e => e.Name, StringComparer.Ordinal).ToArray(); }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { return new T[0]; }
    }
}
