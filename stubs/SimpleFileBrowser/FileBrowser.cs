// Small replacement for the SimpleFileBrowser asset: a save or open dialog with a path field, the action button
// and Отмена, drawn with the engine stand-in's GUI; closing it sets Success and Result.
using System.Collections;
using UnityEngine;

namespace SimpleFileBrowser
{
    public class FileBrowser : MonoBehaviour
    {
        public class Filter
        {
            public Filter(string name, params string[] extensions) { }
        }

        static string defaultFilter = "";
        static FileBrowser dialog;

        public static bool Success { get; private set; }
        public static string[] Result { get; private set; }

        string path;
        string title;
        string button;

        /// <summary>
        /// Filters are ignored in this stub, which only returns true, whereas the asset's dialog
        /// lists only the files the filters allow.
        /// </summary>
        public static bool SetFilters(bool showAllFilesFilter, params Filter[] filters) => true;
        public static bool SetDefaultFilter(string defaultFilter) { FileBrowser.defaultFilter = defaultFilter; return true; }
        public static void SetExcludedExtensions(params string[] excludedExtensions) { }
        public static bool AddQuickLink(string name, string path, Sprite icon = null) => true;

        /// <summary>
        /// Folder mode and multiple selection are ignored here; the dialog only edits a single
        /// path.
        /// </summary>
        public static IEnumerator WaitForSaveDialog(bool folderMode, bool allowMultiSelection, string initialPath, string initialFilename,
            string title = "Save", string saveButtonText = "Save") =>
            Wait(System.IO.Path.Combine(initialPath ?? "", initialFilename ?? ""), title, saveButtonText);

        public static IEnumerator WaitForLoadDialog(bool folderMode, bool allowMultiSelection, string initialPath, string initialFilename,
            string title = "Load", string loadButtonText = "Select") =>
            Wait(System.IO.Path.Combine(initialPath ?? "", initialFilename ?? ""), title, loadButtonText);

        static IEnumerator Wait(string path, string title, string button)
        {
            Success = false;
            Result = null;
            dialog = new GameObject("FileBrowser").AddComponent<FileBrowser>();
            dialog.path = path;
            dialog.title = title;
            dialog.button = button;
            while (dialog != null)
                yield return null;
        }

        void Close(bool success)
        {
            Success = success;
            if (success)
            {
                if (System.IO.Path.GetExtension(path) == "") path += defaultFilter;
                Result = new[] { System.IO.Path.GetFullPath(path) };
            }
            dialog = null;
            Destroy(gameObject);
        }

        void OnGUI()
        {
            GUI.Box(new Rect(Screen.width / 2 - 250, Screen.height / 2 - 60, 500, 120), title);
            path = GUI.TextField(new Rect(Screen.width / 2 - 240, Screen.height / 2 - 30, 480, 24), path);
            if (GUI.Button(new Rect(Screen.width / 2 - 240, Screen.height / 2 + 20, 150, 30), button)) Close(true);
            if (GUI.Button(new Rect(Screen.width / 2 + 90, Screen.height / 2 + 20, 150, 30), "Отмена")) Close(false);
        }
    }
}
