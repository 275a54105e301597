/*
 * Downloads the update server's files when its version differs from the one stored in
 * persistentDataPath. The server's version.txt holds the version on its first line and one file
 * name on each later line. Files are fetched in order and written into persistentDataPath, and the
 * version is stored only after all of them succeed, so a failed run starts over on the next check.
 * Progress and errors reach Notify through Report.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Brings the local files up to the update server's version.
public class VersionController : MonoBehaviour {
    public interface UINotify {
        void onVersionUpdate(string message, float percent);
        void onVersionUpdateFinished();
    }

    public UINotify Notify;
    public string serverUrl;
    private float lastPercent;

    public void startCheckVersion() {
        StartCoroutine(CheckVersion());
    }

    private IEnumerator CheckVersion() {
        lastPercent = 0;
        WWW www = new WWW(serverUrl + "/version.txt");
        yield return www;
        // An error reports the last percent plus 0.01: failing after 2 of 4 files gives 0.51.
        if (!string.IsNullOrEmpty(www.error)) { Report(www.error, lastPercent + 0.01f); yield break; }
        string[] lines = www.text.Split('\n');
        string version = lines[0].Trim();
        string versionPath = Path.Combine(Application.persistentDataPath, "version.txt");
        if (File.Exists(versionPath) && File.ReadAllText(versionPath).Trim() == version) {
            Report("版本已是最新 {0}%", 1);
            yield break;
        }
        List<string> files = new List<string>();
        for (int i = 1; i < lines.Length; i++) {
            if (lines[i].Trim() != "") files.Add(lines[i].Trim());
        }
        for (int i = 0; i < files.Count; i++) {
            WWW file = new WWW(serverUrl + "/" + files[i]);
            yield return file;
            if (!string.IsNullOrEmpty(file.error)) { Report(file.error, lastPercent + 0.01f); yield break; }
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, files[i]), file.bytes);
            // The message keeps a literal {0} placeholder; Report passes it on unformatted.
            Report("正在下载 " + files[i] + " {0}%", (i + 1f) / files.Count);
        }
        File.WriteAllText(versionPath, version);
        if (files.Count == 0) Report("版本已是最新 {0}%", 1);
    }

    private void Report(string message, float percent) {
        lastPercent = percent;
        if (Notify != null) Notify.onVersionUpdate(message, percent);
    }
}
