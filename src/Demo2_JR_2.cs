/*
 * Pairs a FileInfo or DirectoryInfo with a GUIContent made from its Name and an optional icon, so
 * immediate-mode GUILayout code can list the entry as a label or a button, using the default skin
 * or a given GUIStyle.
 */
using UnityEngine;
using System.IO;

public class FileInformation {

    public FileInfo fi;
    public GUIContent gc;

    public FileInformation(FileInfo f) {
        fi = f;
        gc = new GUIContent (fi.Name);
    }

    public FileInformation(FileInfo f, Texture2D img) {
        fi = f;
        gc = new GUIContent (fi.Name, img);
    }

    /// <summary>
    /// True only during the OnGUI pass in which this entry's button was clicked, so callers must
    /// test the result on each call.
    /// </summary>
    public bool button() {
        return GUILayout.Button (gc);
    }

    public void label() {
        GUILayout.Label (gc);
    }

    public bool button(GUIStyle gs) {
        return GUILayout.Button (gc, gs);
    }

    public void label(GUIStyle gs) {
        GUILayout.Label (gc, gs);
    }

}

public class DirectoryInformation {

    public DirectoryInfo di;
    public GUIContent gc;

    public DirectoryInformation(DirectoryInfo d) {
        di = d;
        gc = new GUIContent (di.Name);
    }

    public DirectoryInformation(DirectoryInfo d, Texture2D img) {
        di = d;
        gc = new GUIContent (di.Name, img);
    }

    public bool button() {
        return GUILayout.Button (gc);
    }

    public void label() {
        GUILayout.Label (gc);
    }

    public bool button(GUIStyle gs) {
        return GUILayout.Button (gc, gs);
    }

    public void label(GUIStyle gs) {
        GUILayout.Label (gc, gs);
    }

}
