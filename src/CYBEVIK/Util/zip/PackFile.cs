/*
 * Packs files into one archive and unpacks them. PackFolder collects files keyed by relative path,
 * either through addFile or by scanning a folder with ListFiles, and keeps a running total of
 * their bytes. It writes the set as an entry count followed by each PackFile's path and data,
 * either to a file, optionally LZMA-compressed through LzmaUtil, or to memory. Reading parses that
 * layout back and replaces the current set. Extract writes each entry under a target folder,
 * skipping any whose resolved path falls outside it. The optional progress callback receives the
 * cumulative size divided by m_totalSize.
 */
using System;
using System.IO;
using System.Collections.Generic;
using CYBEVIK.IO;
using CYBEVIK.Util.Debuger;
using Pro.Asset;

namespace CYBEVIK.Util.zip
{

    /// <summary>
    /// 文件打包类
    /// </summary>
    public class PackFile
    {
        /// <summary>
        /// Relative path of the entry under the pack root. It is also the entry's key in
        /// PackFolder.
        /// </summary>
        public string m_Path = String.Empty;
        public byte[] m_data;

        public PackFile()
        { }

        /// <summary>
        /// 文件大小
        /// </summary>
        public int Size {
            get {
                if (m_data == null) {
                    return 0;
                } else {
                    return m_data.Length;
                }
            }
        }

        public void OnWriteOut(BinaryWriter writer) {
            // One entry is the path string followed by the data block. OnReadIn must read them in
            // this same order.
            CYBEVIK_IOUtil.WriteString(writer, m_Path);
            CYBEVIK_IOUtil.WriteBytes(writer, m_data);
        }

        public void OnReadIn(BinaryReader reader)
        {
            m_Path = CYBEVIK_IOUtil.ReadString(reader);
            m_data = CYBEVIK_IOUtil.ReadBytes(reader);
        }

        public void destroy() {
            m_Path = null;
            m_data = null;
        }

        private static bool IsInsideFolder(string baseFolder, string path) {
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // Adds a trailing separator to the base so that "out" does not accept "outer/x". The
            // comparison is ordinal on fully resolved paths.
            baseFull = baseFull.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.Ordinal);
        }

        public void Extract(string targetPath) {
            string path = Path.Combine(targetPath, m_Path);
            // An m_Path of "../x" with target "out" resolves outside "out/" and is skipped. A
            // rooted m_Path, which Path.Combine returns unchanged, is also caught here. The check
            // runs before MakeDir, so rejected entries create no folders.
            if (!IsInsideFolder(targetPath, path)) {
                CYBEVIK_Debug.Log("skip entry outside target folder: " + m_Path);
                return;
            }
            CYBEVIK_IOUtil.MakeDir(targetPath, m_Path);

            FileStream fileStream = null;
            BinaryWriter binWriter = null;
            try
            {
                // FileMode.Create overwrites an existing file. Any write error is logged, and the
                // remaining entries still extract.
                fileStream = new FileStream(path, FileMode.Create);
                binWriter = new BinaryWriter(fileStream);
                binWriter.Write(m_data, 0, m_data.Length);
                binWriter.Flush();
                fileStream.Flush();
            }
            catch (System.Exception exp)
            {
                CYBEVIK_Debug.Log("exp:" + exp);
            }
            finally
            {
                if (binWriter != null)
                {
                    binWriter.Close();
                    binWriter = null;
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;
                }
            }
        }
    }


    /// <summary>
    /// 文件打包类
    /// </summary>
    public class PackFolder
    {
        /// <summary>
        /// 总文件大小
        /// </summary>
        private int m_totalSize = 0;

        /// <summary>
        /// 所有文件的相对路径跟文件内容
        /// </summary>
        protected Dictionary<string, PackFile> m_packFiles = new Dictionary<string, PackFile>();

        public PackFolder()
        { }

        public int TotalFileSize {
            get
            {
                return m_totalSize;
            }
        }

        /// <summary>
        /// 添加一个文件
        /// </summary>
        /// <param name="relPathName"></param>
        /// <param name="fileinfo"></param>
        public PackFile addFile(string relPathName, FileInfo fileinfo)
        {
            PackFile packfile = new PackFile();
            // The length is cast to int, so the whole file is read into one array.
            int fileLen = (int)fileinfo.Length;
            packfile.m_Path = relPathName;
            FileStream fstream = null;
            try
            {
                // A duplicate path reads nothing and leaves the total unchanged, but a new
                // PackFile with that path and null data is still returned, not the stored one. On
                // an exception, null is returned instead.
                if (!m_packFiles.ContainsKey(packfile.m_Path))
                {
                    fstream = new FileStream(fileinfo.FullName, FileMode.Open, FileAccess.Read);
                    if (fstream != null)
                    {
                        byte[] m_data = new byte[fileLen];
                        fstream.Read(m_data, 0, fileLen);
                        packfile.m_data = m_data;
                    }
                    m_packFiles.Add(packfile.m_Path, packfile);
                    m_totalSize += fileLen;
                }
            }
            catch (System.Exception exp)
            {
                CYBEVIK_Debug.Log("exp:" + exp);
                packfile = null;
            }
            finally
            {
                if (fstream != null){
                    fstream.Close();
                }
            }
            return packfile;
        }

        /// <summary>
        /// 列出所有文件
        /// </summary>
        /// <param name="folderPath"></param>
        public void ListFiles(string folderPath, List<string> extesions)
        {
            // Backslashes become '/' and trailing slashes are trimmed, so "Assets\\Res\\" and
            // "Assets/Res" scan the same folder. If the folder does not exist, nothing is added.
            folderPath = folderPath.Replace("\\", "/");
            string folderPath2 = folderPath.TrimEnd(new char[] { '\\', '/' } );
            if (Directory.Exists(folderPath2))
            {
                List<string> filesList = CYBEVIK_IOUtil.ListFiles(folderPath2);

                foreach (string fileName in filesList)
                {
                    string ext = Path.GetExtension(fileName);
                    FileInfo fileinfo = new FileInfo(folderPath2 + "/" + fileName);
                    // Unity .meta files are always skipped. When extesions is non-null, only
                    // extensions in it (with leading dot, case-sensitive) are kept.
                    if(ext.Equals(".meta")){
                        continue;
                    }

                    if(extesions != null && !extesions.Contains(ext)){
                        continue;
                    }

                    string fullPath = fileinfo.FullName.Replace("\\", "/");
                    // The key is the full path with the folder's absolute path plus '/' removed.
                    // For example, "/proj/Assets/Res/ui/a.png" scanned from "Assets/Res" becomes
                    // "ui/a.png".
                    fullPath = fullPath.Replace(Path.GetFullPath(folderPath2).Replace("\\", "/") + "/", String.Empty);

                    addFile(fullPath, fileinfo);
                }
            }
        }

        public void ListFiles(string folderPath) {
            ListFiles(folderPath, null);
        }

        /// <summary>
        /// 写入到文件
        /// </summary>
        public void WriteToFile(string packFilepath, bool zipped, CYBEVIK_LoadPercent progress) {
            Stream stream = null;
            BinaryWriter writer = null;
            try
            {
                if (zipped)
                {
                    // The zipped case builds the archive in memory first, because LZMA needs the
                    // whole uncompressed stream and its length.
                    stream = new MemoryStream();
                }
                else
                {
                    stream = new FileStream(packFilepath, FileMode.Create);
                }
                writer = new BinaryWriter(stream);
                OnWriteOut(writer, progress);
                writer.Flush();
                stream.Flush();

                if(zipped){
                    // Moves the underlying stream back to the start so the encoder reads the
                    // archive from its first byte. The progress callback does not reach the
                    // compression step.
                    writer.Seek(0, SeekOrigin.Begin);
                    CYBEVIK.Util.zip.LzmaUtil.Compress((MemoryStream)stream, packFilepath);
                }
            }
            catch (System.Exception exp)
            {
                CYBEVIK_Debug.Log("exp:" + exp);
            }
            finally
            {
                if (writer != null)
                {
                    // Closing the writer also closes the stream; the later stream.Close() then has
                    // no further effect.
                    writer.Close();
                    writer = null;
                }
                if (stream != null)
                {
                    stream.Close();
                    stream = null;
                }
            }
        }

        public void WriteToFile(string packFilepath, bool zipped) {
            WriteToFile(packFilepath, zipped, null);
        }

        public void WriteToFile(string packFilepath) {
            WriteToFile(packFilepath, false, null);
        }


        public void WriteToMemory(MemoryStream ms, CYBEVIK_LoadPercent progress)
        {
            BinaryWriter writer = null;
            try
            {
                writer = new BinaryWriter(ms);
                OnWriteOut(writer, progress);
                writer.Flush();
                ms.Flush();
            }
            catch (System.Exception exp)
            {
                CYBEVIK_Debug.Log("exp:" + exp);
            }
            finally
            {
                if (writer != null)
                {
                    // Closing the BinaryWriter closes the caller's ms too. After this, ToArray
                    // still works, but reading and writing do not.
                    writer.Close();
                    writer = null;
                }
            }
        }

        /// <summary>
        /// 从文件中读取
        /// </summary>
        public void ReadFromFile(string packFilepath, bool zipped, CYBEVIK_LoadPercent progress)
        {
            Stream stream = null;
            BinaryReader reader = null;
            try
            {
                if (zipped)
                {
                    // Decompresses the whole archive into memory, then rewinds so parsing starts
                    // at the entry count.
                    stream = LzmaUtil.DeCompress(packFilepath);
                    stream.Seek(0, SeekOrigin.Begin);
                }
                else
                {
                    stream = new FileStream(packFilepath, FileMode.Open);
                }
                reader = new BinaryReader(stream);
                OnReadIn(reader, progress);
                stream.Flush();
            }
            catch (System.Exception exp){
                CYBEVIK_Debug.Log("exp:" + exp);
            }
            finally{
                if (reader != null) {
                    reader.Close();
                    reader = null;
                }
                if (stream != null) {
                    stream.Close();
                    stream = null;
                }
            }
        }

        public void ReadFromFile(string packFilepath, bool zipped) {
            ReadFromFile(packFilepath, zipped, null);
        }

        public void ReadFromFile(string packFilepath) {
            ReadFromFile(packFilepath, false, null);
        }

        public void ReadFromMemory(MemoryStream ms, CYBEVIK_LoadPercent progress) {
            BinaryReader reader = null;
            try
            {
                // ms must already be positioned at the archive's start. Closing the reader on exit
                // closes ms as well.
                reader = new BinaryReader(ms);
                OnReadIn(reader, progress);
                ms.Flush();
            }
            catch (System.Exception exp)
            {
                CYBEVIK_Debug.Log("exp:" + exp);
            }
            finally
            {
                if (reader != null) {
                    reader.Close();
                    reader = null;
                }
            }
        }

        /// <summary>
        /// 解压到目录
        /// </summary>
        public void Extract(string targetPath, CYBEVIK_LoadPercent progress)
        {
            // A path with an extension is treated as a file, and its directory is used:
            // "out/pack.bin" extracts into "out". Otherwise trailing slashes are trimmed, so
            // "out/" becomes "out".
            if(Path.GetExtension(targetPath) != String.Empty){
                targetPath = Path.GetDirectoryName(targetPath);
            }else{
                targetPath = targetPath.TrimEnd(new char[] { '\\', '/' });
            }

            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }

            int curSize = 0;
            // Entries extract in dictionary order. Progress reports the bytes written so far
            // against m_totalSize: after a 300-byte entry out of 1200, it reports 0.25.
            foreach (PackFile packFile in m_packFiles.Values)
            {
                packFile.Extract(targetPath);
                curSize += packFile.Size;
                if(progress != null){
                    progress.set(curSize * 1.0f / m_totalSize);
                }
            }
        }

        public void Extract(string targetPath) {
            Extract(targetPath, null);
        }

        protected void OnWriteOut(BinaryWriter writer, CYBEVIK_LoadPercent progress) {
            int fileNum = m_packFiles.Count;
            // The count comes first, so OnReadIn knows how many entries follow.
            CYBEVIK_IOUtil.WriteInt(writer, fileNum);
            int curSize = 0;
            foreach (PackFile packFile in m_packFiles.Values)
            {
                packFile.OnWriteOut(writer);
                curSize += packFile.Size;
                if (progress != null) {
                    progress.set(curSize * 1.0f / m_totalSize);
                }
            }
        }

        protected void OnWriteOut(BinaryWriter writer) {
            OnWriteOut(writer, null);
        }

        protected void OnReadIn(BinaryReader reader, CYBEVIK_LoadPercent progress)
        {
            // Reading replaces the current set rather than merging into it. A duplicate path in
            // the stream makes Add throw, and the calling method catches and logs that.
            m_packFiles.Clear();
            int fileNum = CYBEVIK_IOUtil.ReadInt(reader);

            int curSize = 0;
            for (int i = 0; i < fileNum; i++)
            {
                PackFile packFile = new PackFile();
                packFile.OnReadIn(reader);
                curSize += packFile.Size;
                m_packFiles.Add(packFile.m_Path, packFile);
                if (progress != null) {
                    // m_totalSize is not changed by reading, so these fractions use whatever total
                    // addFile built up before.
                    progress.set(curSize * 1.0f / m_totalSize);
                }
            }
        }

        protected void OnReadIn(BinaryReader reader)
        {
            OnReadIn(reader, null);
        }

        public void destroy() {
            // Drops every entry's path and data, then empties the set and resets the total, so the
            // instance can be filled again.
            foreach (PackFile packFile in m_packFiles.Values)
            {
                packFile.destroy();
            }
            m_packFiles.Clear();
            m_totalSize = 0;
        }
    }
}
