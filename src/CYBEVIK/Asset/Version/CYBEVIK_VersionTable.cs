/*
 * Keeps a map from asset path to version item, filled by parsing UTF-8 text lines of the form
 * "path,version", optionally followed by "->dep1,dep2". The text arrives either from a web
 * download run as a coroutine or from bytes read by the IO utility. saveToLocal writes the map
 * back through the same utility. Once a parse or local load has run the table is ready, and both
 * loaders then return at once, so loading again needs a new instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CYBEVIK.IO;
using CYBEVIK.Util.Debuger;

namespace CYBEVIK.Asset.Version
{
    public class CYBEVIK_VersionTable
    {
        private Dictionary<String, CYBEVIK_VersionItem> m_table;
        private bool m_ready;
		/// <summary>
		/// Fallback used when the constructor gets null; it is appended to the download URL and
		/// passed to the IO read and write calls.
		/// </summary>
		private string m_fileName = "unknown";
		protected string m_tableName = "table";

        public CYBEVIK_VersionTable(String fileName, String tableName)
        {
            this.m_table = new Dictionary<string, CYBEVIK_VersionItem>();
            this.m_ready = false;

			if (fileName != null)
			{
				this.m_fileName = fileName;
			}
			if (tableName != null)
			{
				this.m_tableName = tableName;
			}
        }
        
        /// <summary>
        /// A null name counts as absent, so the dictionary lookup is never handed null.
        /// </summary>
        internal bool contains(string name)
        {
			if(name == null)
			{
				return false;
			}
			return m_table.ContainsKey(name);
        }

		public CYBEVIK_VersionItem getItem(string name)
        {
			if(!this.contains(name))
			{
				return null;
			}
			return m_table[name];
        }

        internal String[] getItemList()
        {
            String[] list = new String[this.m_table.Count];
            int idx = 0;
            foreach (String name in this.m_table.Keys)
            {
                list[idx] = name;
                idx++;
            }
            return list;
        }

        internal bool IsReady
        {
            get { return m_ready; }
        }

        /// <summary>
        /// If the download fails, no text is parsed and the ready flag stays false, so a later call
        /// can try again. The listener still gets the final 1-of-1 progress call.
        /// </summary>
        internal IEnumerator loadFromWeb(String url,CYBEVIK_AssetListener listener)
        {
			if(m_ready)
			{
				yield break;
			}
			if (url == null)
			{
				if (listener != null)
				{
					listener.onFinished("资源版本表路径为空", 0, 0, 0);
				}
				yield break;
			}
			if (listener != null)
			{
				listener.onProcess(0, 1, "开始下载资源版本表", null);
			}
            WWW www = new WWW(url + this.m_fileName);
            yield return www;
			// Keeps waiting until the request finishes, but stops early as soon as an error is
			// reported.
			while(!www.isDone)
			{
				if(www.error != null)
				{
					break;
				}
				yield return www;
			}
			String text = null;
			if(www.error != null)
			{
				if (listener != null)
				{
					listener.onError("下载资源版本表失败：" + www.error);
				}
				CYBEVIK_Debug.LogError(www.error);
			}
			else
			{
				text = CYBEVIK.IO.CYBEVIK_IOUtil.GetStringFromBytes("utf-8", www.bytes);
			}
            www.Dispose();

			if (text != null)
			{
				this.initFromTxt(text);
			}
			if (listener != null)
			{
				listener.onProcess(1, 1, "完成下载资源版本表", null);
			}
        }

        public void loadFromLocal()
        {
			if(this.m_fileName == null || m_ready)
			{
				return;
			}

            byte[] data = CYBEVIK_IOUtil.ReadFromABC(this.m_fileName);
			this.initFromData(data);
        }

		/// <summary>
		/// Marks the table ready even when data is null or cannot be decoded, so a missing file
		/// leaves an empty but ready table.
		/// </summary>
		public void initFromData(byte[] data)
		{
			if (data != null)
			{
				String text = CYBEVIK.IO.CYBEVIK_IOUtil.GetStringFromBytes("utf-8", data);
				if (text != null)
				{
					this.initFromTxt(text);
				}
			}
			this.m_ready = true;
		}

        internal void saveToLocal()
        {
            StringBuilder sb = new StringBuilder();
            foreach (String name in this.m_table.Keys)
            {
                // Writes one line per entry: the key, a comma, the item's own text, then CRLF.
                sb.Append(name).Append(",").Append(m_table[name].toText()).Append("\r\n");
            }
            String text = sb.ToString();
            byte[] table = CYBEVIK_IOUtil.GetBytesFromString("utf-8", text);
            CYBEVIK_IOUtil.WriteToABC(this.m_fileName, table);
        }

        public bool updateVersion(String name, CYBEVIK_VersionItem versionItem)
        {
            return this.updateVersion(name, versionItem, false);
        }

        /// <summary>
        /// Returns true only when an entry was added or replaced. An unknown name is added only
        /// when allowAdd is set and the item is non-null. An existing entry whose item equals the
        /// new one is left unchanged and returns false.
        /// </summary>
        public bool updateVersion(String name, CYBEVIK_VersionItem versionItem, bool allowAdd)
        {
			if(name == null)
			{
				return false;
			}
            if (!this.contains(name))
            {
				if(versionItem != null && allowAdd)
				{
					this.m_table.Add(name, versionItem);
					return true;
				}
                return false;
            }

			CYBEVIK_VersionItem item = this.m_table[name];
			if (!versionItem.Equals(item))
			{
				m_table[name] = versionItem;
				return true;
			}
			return false;
        }

        /// <summary>
        /// Example: "ui/main,3-&gt;common, font" splits into info1 "ui/main,3" and info2 "common,
        /// font". That gives path "ui/main", version "3" and dependencies ["common", "font"] after
        /// trimming.
        /// </summary>
        private void initFromTxt(String text)
        {
			if(text == null)
			{
				return;
			}

			string[] lines = text.Split(new string[] {"\r\n", "\n", "\r"}, StringSplitOptions.RemoveEmptyEntries);
			// The old entries are cleared only when at least one line exists. Text made only of
			// line breaks keeps them, yet still marks the table ready.
			if (lines.Length > 0)
			{
				this.m_table.Clear();
				for (int i = 0; i < lines.Length; i++)
				{
					String line = lines[i];
					if (line == null || line.Length == 0)
					{
						continue;
					}
					line = line.Trim();
					if (line == null || line.Length == 0)
					{
						continue;
					}
					String info1 = null, info2 = null;
					if (line.Contains("->"))
					{
						String[] datas = line.Split(new string[] { "->" }, StringSplitOptions.RemoveEmptyEntries);
						info1 = datas[0];
						if (datas.Length >= 2)
						{
							info2 = datas[1];
						}
					}
					else
					{
						info1 = line;
					}

					String[] infos = info1.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
					// Lines lacking a non-empty path or version are skipped. Fields after the
					// version are ignored.
					if (infos.Length < 2 || infos[0].Length == 0 || infos[1].Length == 0)
					{
						continue;
					}
					String version = infos[1].Trim();
					String path = infos[0];

					String[] dependencies = null;
					if (info2 != null && info2.Length > 0)
					{
						dependencies = info2.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
						for (int j = 0; j < dependencies.Length; j++)
						{
							dependencies[j] = dependencies[j].Trim();
						}
					}
					CYBEVIK_VersionItem versionItem = new CYBEVIK_VersionItem(version, dependencies);
					// If a path appears twice, the later line overwrites the earlier one.
					this.m_table[path] = versionItem;
				}
			}

			this.m_ready = true;
        }

        public void destroy()
        {
			if(this.m_table != null)
			{
				this.m_table.Clear();
				this.m_table = null;
			}
        }
    }
}
