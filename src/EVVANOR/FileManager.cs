/*
 * Reads, writes and deletes UTF-8 text files under Application.persistentDataPath. Failures are
 * logged with Debug.LogError rather than thrown. Each method builds the path from the file name on
 * every call, and no state is shared between calls.
 */
using System.IO;
using UnityEngine;
using System;
using System.Text;
using EVVANOR;
using Assets.Scripts.GameTools;
namespace EVVANOR
{
	public class FileManager
	{
		/// <summary>
		/// 向文件存储数据
		/// </summary>
		/// <param name="FileName">文件名</param>
		/// <param name="Text">数据</param>
		public static bool WriteFile (string FileName, string Text)
		{
			try {
				// File.Create truncates an existing file, so Text replaces the whole previous
				// content; any exception makes the method return false.
				using (FileStream fileStream = File.Create (Application.persistentDataPath + "//" + FileName)) {
					using (StreamWriter writer = new StreamWriter (fileStream, Encoding.UTF8)) {
						writer.Write (Text);
						writer.Flush ();
					}
				}
			} catch (Exception ex) {
				Debug.LogError (ex.ToString ());
				return false;
			}
			return true;
		}
		/// <summary>
		/// 读本地文件信息
		/// </summary>
		/// <param name="FileName">文件名</param>
		public static string ReadFile (string FileName)
		{
			string FilePath = Application.persistentDataPath + "//" + FileName;
			// A missing file and a read error both return an empty string, so callers cannot tell
			// either apart from an empty file.
			if (!File.Exists (FilePath)) {
				return string.Empty;
			}
			string Data = string.Empty;
			try {
				using (FileStream fileStream = File.Open (FilePath, FileMode.Open, FileAccess.Read)) {
					using (StreamReader reader = new StreamReader (fileStream, Encoding.UTF8)) {
						Data = reader.ReadToEnd ();
					}
				}
			} catch (Exception ex) {
				Debug.LogError (ex.ToString ());
				return string.Empty;
			}
			return Data;
		}
		/// <summary>
		/// 删除本地文件
		/// </summary>
		/// <param name="FileName">文件名</param>
		public static void DeleteFile (string FileName)
		{
			string FilePath = Application.persistentDataPath + "/" + FileName;
			if (!File.Exists (FilePath))
				return;
			try {
				File.Delete (FilePath);
			} catch (Exception ex) {
				Debug.LogError (ex.ToString ());
			}
			return;
		}
	}
}
