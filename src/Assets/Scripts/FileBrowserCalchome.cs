/*
 * Sets up the SimpleFileBrowser dialog once at start, then each frame polls the shared
 * Menu.fSaveFile flag. When the flag is set, it clears it and starts a coroutine that opens a save
 * dialog. On success, the coroutine stores the chosen path in SaveLoad.CLHFile and then calls
 * SaveLoad.SaveFileLocal, which reads that path.
 */
using SimpleFileBrowser;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FileBrowserCalchome : MonoBehaviour
{
    void Start()
    {
        // The .che filter is made the default, and the text filter also admits .pdf files.
        FileBrowser.SetFilters(true, new FileBrowser.Filter("Calchome Files", ".che"), new FileBrowser.Filter("Text Files", ".txt", ".pdf"));
        FileBrowser.SetDefaultFilter(".che");
        FileBrowser.SetExcludedExtensions(".lnk", ".tmp", ".zip", ".rar", ".exe");
        FileBrowser.AddQuickLink("Users", "C:\\Users", null);
    }

    void Update()
    {
        if (Menu.fSaveFile)
        {
            // The flag is cleared before the coroutine starts, so each request opens one dialog
            // rather than one per frame.
            Menu.fSaveFile = false;
            StartCoroutine(ShowLoadDialogCoroutine());
        }
    }

    IEnumerator ShowLoadDialogCoroutine()
    {
        // Show a save file dialog and wait for a response from user
        yield return FileBrowser.WaitForSaveDialog(false, true, null, "save File1", "Сохранить");
        // Dialog is closed
        Debug.Log("FileBrowser.Success:"+FileBrowser.Success.ToString());

        if (FileBrowser.Success)
        {
            // The first entry of Result is the path the user picked.
            SaveLoad.CLHFile = FileBrowser.Result[0];
            SaveLoad.SaveFileLocal();
        }
    }
}
