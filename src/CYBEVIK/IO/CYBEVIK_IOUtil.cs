/*
 * Gathers the static I/O helpers the program shares: Unity data paths read once and then cached,
 * HTTP or local file reads, writes under the persistent and "abc" folders, pack extraction,
 * little-endian binary fields, text encoding, and reflection lookups of types and serializable
 * fields. InitPaths fills every path field from UnityEngine.Application, records this assembly for
 * type lookup and passes a new instance to CaltavelJsonUtil.SetInstance. Each path getter calls
 * InitPaths itself while its field is still null. Type and field lookups share static caches that
 * live for the process and are emptied only by the Clear methods. None of this static state is
 * locked.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using UnityEngine;
using fastJSON;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using CYBEVIK.Util;
using CYBEVIK.Util.Debuger;
using System.Reflection;

namespace CYBEVIK.IO
{
    /// <summary>
    /// Static helper for paths, file and HTTP I/O, binary fields and type lookup. The single
    /// instance is registered with CaltavelJsonUtil so the JSON layer can resolve custom types and
    /// fields through it.
    /// </summary>
    public class CYBEVIK_IOUtil : CaltavelJsonUtil
    {
        /// <summary>
        /// Private so the only instance is the one InitPaths hands to CaltavelJsonUtil.SetInstance.
        /// </summary>
        private CYBEVIK_IOUtil()
            : base()
        {

        }
        /// <summary>
        /// getPlatformShortName tries these prefixes in order against the RuntimePlatform name and
        /// falls back to the first entry. GetAssetUrlTrimPlatform strips them from the end of URLs,
        /// so the order decides which entry wins.
        /// </summary>
        static string[] PlatformShortNames = new string[]
        {
            "Win","IPhone","Android","Mac"
        };
        /// <summary>
        /// Encoder used by the one-argument GetBytesFromString, which always produces UTF-8.
        /// </summary>
        static UTF8Encoding M_UTF8 = new UTF8Encoding();
        /// <summary>
        /// Every ReadInt call fills this shared scratch buffer, so its contents are only meaningful
        /// until the next ReadInt.
        /// </summary>
        static byte[] M_ByteBuffer = new byte[4];
        /// <summary>
        /// MakeDir splits relPath on both separators because Path.GetDirectoryName may hand back
        /// backslashes on Windows.
        /// </summary>
        static char[] M_SplitChars = new char[] { '\\', '/' };
        /// <summary>
        /// Directories MakeDir has already seen. Only the keys matter; the value is the table size
        /// at insertion. A path is added only when it already existed at check time, so a folder
        /// created during one call is cached on a later call. ClearExsitFoldersTable empties it.
        /// </summary>
        static Dictionary<string, int> M_ExsitFolders = new Dictionary<string, int>();

        /// <summary>
        /// Keyed by Assembly.FullName so recording the same assembly twice keeps one entry.
        /// LoadCustomTypeInternal walks these values when it searches.
        /// </summary>
        static Dictionary<string, Assembly> M_LoadedAssemblies = new Dictionary<String, Assembly>();
        /// <summary>
        /// Name-to-Type cache for LoadCustomType. Only successful lookups are stored, so a name
        /// that fails is searched and logged again on every call.
        /// </summary>
        static Dictionary<string, Type> M_LoadedCustomTypes = new Dictionary<string, Type>();
        /// <summary>
        /// Per-type field lists built by GetAllSerializeField. The cached List itself is returned,
        /// so a caller that edits it changes what later calls see.
        /// </summary>
        static Dictionary<Type, List<FieldInfo>> SerializeFields = new Dictionary<Type, List<FieldInfo>>();
        
        /// <summary>
        /// Client certificate created on the first https request and reused for every later one.
        /// </summary>
        static X509Certificate m_certificates;
        /// <summary>
        /// Set only by InitPaths. getPlatform returns the enum's default value until some path
        /// getter or InitPaths has run.
        /// </summary>
        static RuntimePlatform m_platform;

        #region CYBEVIKPath
        /// <summary>
        /// Safe to call again: it re-reads every path, RecordAssembly skips the already-known
        /// assembly, and a fresh instance is passed to SetInstance each time. Example: with
        /// persistentDataPath "/data/app", Path_PDP is "/data/app", Path_Persistent is "/data/app/"
        /// and Path_ABC is "/data/app/abc/".
        /// </summary>
        public static void InitPaths()
        {
            m_platform = Application.platform;
            M_path_pdp = Application.persistentDataPath;

            // The trailing slash lets callers append a bare file name, as ReadFromABC and
            // WriteToABC do.
            M_path_abc = M_path_pdp + "/abc/";

            M_path_data = Application.dataPath + "/";
            M_path_persistent = Application.persistentDataPath + "/";
            M_path_stream = Application.streamingAssetsPath + "/";
            // The fields are already set at this point, so these getters do not re-enter
            // InitPaths.
            CYBEVIK_Debug.Log("Path_ABC:" + Path_ABC);
            CYBEVIK_Debug.Log("Path_StreamCache:" + Path_StreamingAssets);
            RecordAssembly(typeof(CYBEVIK_IOUtil).Assembly);
            CaltavelJsonUtil.SetInstance(new CYBEVIK_IOUtil());
        }

        static string M_path_pdp;
        static string M_path_abc;
        static string M_path_data;
        static string M_path_persistent;
        static string M_path_stream;
        /// <summary>
        /// Unlike Path_Persistent, this is the raw persistentDataPath with no trailing slash.
        /// </summary>
        public static string Path_PDP
        {
            get
            {
                if (M_path_pdp == null)
                {
                    InitPaths();
                }
                return M_path_pdp;
            }
        }
        /// <summary>
        /// Like every path getter, a null field triggers a full InitPaths, which also reads the
        /// platform and registers the JSON instance.
        /// </summary>
        public static string Path_ABC
        {
            get
            {
                if (M_path_abc == null)
                {
                    InitPaths();
                }
                return M_path_abc;
            }
        }
        public static string Path_AppData
        {
            get
            {
                if (M_path_data == null)
                {
                    InitPaths();
                }
                return M_path_data;
            }
        }
        public static string Path_Persistent
        {
            get
            {
                if (M_path_persistent == null)
                {
                    InitPaths();
                }
                return M_path_persistent;
            }
        }
        public static string Path_StreamingAssets
        {
            get
            {
                if (M_path_stream == null)
                {
                    InitPaths();
                }
                return M_path_stream;
            }
        }

        #endregion

        #region PlatformName

        /// <summary>
        /// Returns the value cached by InitPaths, not a live read of Application.platform.
        /// </summary>
        public static RuntimePlatform getPlatform()
        {
            return m_platform;
        }
        public static String getPlatformName()
        {
            return m_platform.ToString();
        }
        /// <summary>
        /// Returns the first prefix the platform name starts with, using a case-sensitive
        /// StartsWith. Example: WindowsPlayer gives "Win", IPhonePlayer gives "IPhone", Android
        /// gives "Android". A name that matches no prefix, such as OSXPlayer, falls back to
        /// PlatformShortNames[0], which is "Win".
        /// </summary>
        public static String getPlatformShortName()
        {
            if (PlatformShortNames == null || PlatformShortNames.Length <= 0)
            {
                return null;
            }
            String name = getPlatformName();
            foreach (String pln in PlatformShortNames)
            {
                if (name.StartsWith(pln))
                {
                    return pln;
                }
            }
            return PlatformShortNames[0];
        }
        /// <summary>
        /// Removes at most one trailing platform short name, with or without a trailing slash,
        /// ignoring case. The loop stops at the first removal. Example: "res/Android/" becomes
        /// "res/" and "res/ios" stays unchanged.
        /// </summary>
        public static String GetAssetUrlTrimPlatform(String assetUrl)
        {
            foreach (String pln in PlatformShortNames)
            {
                String target = pln;
                if (assetUrl.EndsWith(target, StringComparison.CurrentCultureIgnoreCase))
                {
                    assetUrl = assetUrl.Substring(0, assetUrl.Length - target.Length);
                    break;
                }
                target = target + "/";
                if (assetUrl.EndsWith(target, StringComparison.CurrentCultureIgnoreCase))
                {
                    assetUrl = assetUrl.Substring(0, assetUrl.Length - target.Length);
                    break;
                }
            }
            return assetUrl;
        }
        /// <summary>
        /// Replaces any platform suffix with the current one. Example on Android: "res/Win/" is
        /// trimmed to "res/" and becomes "res/Android/". No separator is inserted before the
        /// platform name, so the base URL is expected to end with '/'.
        /// </summary>
        public static String GetAssetUrlPlusPlatform(String assetUrl)
        {
            assetUrl = GetAssetUrlTrimPlatform(assetUrl);
            String plat = getPlatformShortName() + "/";
            if (!assetUrl.EndsWith(plat, StringComparison.CurrentCultureIgnoreCase))
            {
                assetUrl += plat;
            }
            return assetUrl;
        }
        #endregion

        #region Read&Write
        /// <summary>
        /// Paths starting with "http" (any case) use an HttpWebRequest forced to HTTP/1.0. Other
        /// schemes go through plain WebRequest.Create. A non-null paramsSend makes the request a
        /// POST whose body is encoded with the named encoding, or UTF-8 when no name is given. Any
        /// other request is a GET. Failures are logged and yield null instead of throwing. timeOut
        /// is in milliseconds.
        /// </summary>
        public static byte[] ReadFrom(string path, 
            string paramsSend, string userAgent, 
            string encoding, int timeOut)
        {
            WebRequest request = null;
            WebResponse webResp = null;
            HttpWebRequest hwebReq = null;
            Stream respStream = null;
            Stream reqStream = null;
            byte[] result = null;
            try
            {
                if (path.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    hwebReq = WebRequest.Create(path) as HttpWebRequest;
                    request = hwebReq;
                    if (path.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                    {
                        // This assignment sets a process-wide ServicePointManager callback, so it
                        // affects every later https request in the process, not just this one.
                        ServicePointManager.ServerCertificateValidationCallback = RemoteCertificateValidationCallback;
                        if (m_certificates == null)
                        {
                            m_certificates = new X509Certificate();
                        }
                        hwebReq.ClientCertificates.Add(m_certificates);
                    }
                    hwebReq.ProtocolVersion = System.Net.HttpVersion.Version10;
                }
                else
                {
                    request = WebRequest.Create(path);
                }
                // hwebReq is assigned only on the http branch, so userAgent is only meaningful for
                // http(s) paths.
                if (userAgent != null)
                {
                    hwebReq.UserAgent = userAgent;
                }
                // The shorter overloads pass 2000 here, a two-second limit.
                request.Timeout = timeOut;
                request.ContentType = "application/x-www-form-urlencoded";
                if (paramsSend != null)
                {
                    request.Method = "POST";

                    if (paramsSend != null)
                    {
                        Encoding reqEncoding = null;
                        if (encoding != null)
                        {
                            // Encoding.GetEncoding throws for an unknown name rather than
                            // returning null. The outer catch then logs the error and the method
                            // returns null.
                            reqEncoding = Encoding.GetEncoding(encoding);
                        }
                        if (reqEncoding == null)
                        {
                            reqEncoding = Encoding.UTF8;
                        }
                        byte[] bytes = reqEncoding.GetBytes(paramsSend);
                        request.ContentLength = bytes.Length;
                        reqStream = request.GetRequestStream();
                        reqStream.Write(bytes, 0, bytes.Length);
                    }
                    else
                    {
                        request.ContentLength = 0;
                    }
                }
                else
                {
                    request.Method = "GET";
                }
                // HttpWebRequest raises WebException for error status codes as well as network
                // failures. Both are logged here and leave webResp null, so the method returns
                // null.
                try
                {
                    webResp = request.GetResponse();
                }
                catch (Exception e)
                {
                    CYBEVIK_Debug.LogError("--------------GetResponse Failed--" + e.Message);
                }

                if (webResp != null)
                {
                    try
                    {
                        respStream = webResp.GetResponseStream();
                    }
                    catch (Exception e)
                    {
                        CYBEVIK_Debug.Log("failed one time --->>  GetResponseStream:" + e.Message);
                    }
                }


                if (respStream != null)
                {
                    // Network response streams usually cannot report Length, so ReadFully takes
                    // its chunked-copy branch for them.
                    result = ReadFully(respStream);
                }
            }
            catch (Exception e)
            {
                CYBEVIK_Debug.LogError("readFromWeb:" + e.Message);
            }
            finally
            {
                if (respStream != null)
                {
                    respStream.Close();
                    respStream.Dispose();
                    respStream = null;
                }
                if (reqStream != null)
                {
                    reqStream.Close();
                    reqStream = null;
                }
                if (webResp != null)
                {
                    webResp.Close();
                    webResp = null;
                }
                request = null;
            }
            return result;
        }
        /// <summary>
        /// A server certificate is accepted only when the SSL policy check reports no errors.
        /// </summary>
        static bool RemoteCertificateValidationCallback(object sender,
                                      System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                      System.Security.Cryptography.X509Certificates.X509Chain chain,
                                      System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }
        /// <summary>
        /// 从网络下载文件
        /// </summary>
        /// <param name="path">url</param>
        /// <param name="paramsSend">格式: a=213123&b=sdsdsf&c= </param>
        /// <param name="userAgent">USER_AGENT</param>
        /// <param name="encoding">UTF-8 or GB2312</param>
        /// <returns></returns>
        public static byte[] ReadFrom(string path, 
            string paramsSend, string userAgent, 
            string encoding)
        {
            // Like the overloads below, this fills the missing arguments with null and a 2000 ms
            // timeout.
            return ReadFrom(path, paramsSend, userAgent, encoding,2000);
        }
        /// <summary>
        /// 从网络下载文件
        /// </summary>
        /// <param name="path">url</param>
        /// <param name="paramsSend">格式: a=213123&b=sdsdsf&c= </param>
        /// <param name="userAgent">USER_AGENT</param>
        /// <returns></returns>
        public static byte[] ReadFrom(string path, string paramsSend, 
            string userAgent)
        {
            return ReadFrom(path, paramsSend, userAgent,null,2000);
        }
        /// <summary>
        /// 从网络下载文件
        /// </summary>
        /// <param name="path">url</param>
        /// <param name="paramsSend">格式: a=213123&b=sdsdsf&c= </param>
        /// <returns></returns>
        public static byte[] ReadFrom(string path, string paramsSend)
        {
            return ReadFrom(path, paramsSend,null,null, 2000); ;
        }
        /// <summary>
        /// 从网络下载文件
        /// </summary>
        /// <param name="path">url</param>
        /// <returns></returns>
        public static byte[] ReadFrom(string path)
        {
            return ReadFrom(path,null,null,null, 2000);
        }
        /// <summary>
        /// read file from persistantDataPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[] ReadFromPersistent(string fileName)
        {
            // fileName is appended to a path that already ends in '/', so it should be relative,
            // with no leading slash. A missing file returns null.
            return ReadFromLoal(Path_Persistent + fileName);
        }
        /// <summary>
        /// write file into persistantDataPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool WriteToPersistent(string fileName, byte[] data)
        {
            return WriteToLoal(Path_Persistent + fileName, data);
        }
        /// <summary>
        /// read file from CYBEVIKCacheStreamAsset
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[] ReadFromABC(string fileName)
        {
            return ReadFromLoal(Path_ABC + fileName);
        }
        /// <summary>
        /// write file to CYBEVIKCacheStreamAsset
        /// </summary>
        /// <param name="path"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool WriteToABC(string fileName, byte[] data)
        {
            // Only the abc folder itself is created here. Any subfolder named inside fileName must
            // already exist, or WriteToLoal logs an error and returns false.
            if (CheckDirectoryExist(Path_ABC) == false)
            {
                if (CreateDirectory(Path_ABC) == false)
                {
                    return false;
                }
            }
            return WriteToLoal(Path_ABC + fileName, data);
        }
        /// <summary>
        /// Reads the pack at Path_ABC + fileName and extracts it into a sibling folder named by
        /// getZipFolder. Example: "ui.pack" is extracted into Path_ABC + "ui/". A missing pack file
        /// returns quietly. The pack is deleted only after Extract and destroy have returned.
        /// </summary>
        public static void ExtractABC(string fileName, bool zipped, bool deletePackFile)
        {
            String parent = Path_ABC;
            String packPath = System.IO.Path.GetFullPath(parent + fileName);
            if (!System.IO.File.Exists(packPath))
            {
                return;
            }
            CYBEVIK.Util.zip.PackFolder pf = new CYBEVIK.Util.zip.PackFolder();
            pf.ReadFromFile(packPath, zipped);
            String subFolder = getZipFolder(fileName);
            String exDir = parent + subFolder + "/";
            pf.Extract(exDir);
            pf.destroy();
            if (deletePackFile)
            {
                System.IO.File.Delete(packPath);
            }
        }
        /// <summary>
        /// Deletes the pack file after extraction.
        /// </summary>
        public static void ExtractABC(string fileName, bool zipped)
        {
            ExtractABC(fileName, zipped, true);
        }
        /// <summary>
        /// Cuts the name at its first dot. Example: "maps.v2.zip" gives "maps". A name without a
        /// dot makes IndexOf return -1, and Substring then throws ArgumentOutOfRangeException.
        /// </summary>
        public static String getZipFolder(String filePath)
        {
            if (filePath == null)
            {
                return null;
            }
            String path = filePath.Substring(0, filePath.IndexOf("."));
            return path;
        }
        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool CreateDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                return true;
            }

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception e)
            {
                CYBEVIK_Debug.LogError("Error when createDirectory " + path + "," + e.Message);
            }

            return false;
        }
        #region getGotData_StreamingAssets
        /// <summary>
        /// One shared result slot for the ReadFromStreamingAssets coroutine. Two coroutines running
        /// at once overwrite each other's result. Read GotData_StreamingAssets after the coroutine
        /// finishes, then call ClearGotData.
        /// </summary>
        static byte[] M_dataFromStreamingAssets;
        public static byte[] GotData_StreamingAssets
        {
            get
            {
                return M_dataFromStreamingAssets;
            }
        }
        /// <summary>
        /// remember to clear once used!
        /// </summary>
        public static void ClearGotData()
        {
            M_dataFromStreamingAssets = null;
        }
        #endregion
        /// <summary>
        /// Clears the slot first so a caller never reads the previous file's bytes. The path is
        /// used as the URL with an empty prefix.
        /// </summary>
        public static IEnumerator ReadFromStreamingAssets(string path)
        {
            M_dataFromStreamingAssets = null;
            string protocal = string.Empty;

            WWW www = new WWW(protocal + Path_StreamingAssets + path);

            // Unity resumes a coroutine that yields a WWW only once the download is done, so the
            // wait loop below normally does not run.
            yield return www;
            while (!www.isDone)
            {
                if (www.error != null)
                {
                    CYBEVIK_Debug.LogError("Error when ReadFromStreamingAssets " + path + "," + www.error);
                    break;
                }
                yield return null;
            }
            M_dataFromStreamingAssets = www.bytes;
            if (www != null)
            {
                www.Dispose();
                www = null;
            }
        }
        /// <summary>
        /// Blocks the calling thread, polling the WWW with sleeps instead of yielding. The file
        /// must pass File.Exists first, or null is returned without loading. Only AudioClip and
        /// Texture2D produce a value; any other T returns null.
        /// </summary>
        public static T ReadFromStreamingAssets<T>(string path) where T : UnityEngine.Object
        {
            M_dataFromStreamingAssets = null;
            string protocal = string.Empty;
            T obj = null;
            path = Path_StreamingAssets + path;
            if (CheckFileExist(path))
            {
                path = protocal + path;
                WWW www = new WWW(path);
                www.threadPriority = ThreadPriority.High;
                // The timeout counts summed sleep time, not wall-clock time. The loop breaks once
                // the count exceeds 5000 ms, which is after 501 sleeps of 10 ms.
                const float TIME_OUT = 5000;
                const int TIME_INTERVAL = 10;
                float timeCount = 0;
                while (www != null && !www.isDone)
                {
                    if (www.error != null)
                    {
                        break;
                    }
                    try
                    {
                        System.Threading.Thread.Sleep(TIME_INTERVAL);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    timeCount += TIME_INTERVAL;
                    if (timeCount > TIME_OUT)
                    {
                        break;
                    }
                }

                // A result is built only when loading finished with no error and at least one byte
                // was downloaded. A timed-out load reaches the else branch and is logged.
                if (www.isDone && www.error == null && www.bytesDownloaded > 0)
                {
                    if (typeof(T).Equals(typeof(AudioClip)))
                    {
                        obj = www.audioClip as T;
                    }
                    else if (typeof(T).Equals(typeof(Texture2D)))
                    {
                        obj = www.texture as T;
                    }
                    else if (typeof(T).Equals(typeof(string)))
                    {
                        obj = www.text as T;
                    }
                    if (www != null)
                    {
                        www = null;
                    }
                }
                else
                {
                    CYBEVIK_Debug.LogError("Error when ReadFromStreamingAssets " + path + "," + www.error);
                }

            }

            return obj;
        }
        /// <summary>
        /// 从本地读取文件流
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[] ReadFromLoal(String path)
        {
            FileStream fs = null;
            byte[] data = null;
            try
            {

                if (System.IO.File.Exists(path))
                {
                    fs = new FileStream(path, FileMode.Open);
                    data = ReadFully(fs);
                }
            }
            catch (Exception e)
            {
                CYBEVIK_Debug.Log("Failed readFromLoal:[" + path + "]" + e.Message);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }
            return data;
        }
        /// <summary>
        /// 将文件写入本地
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool WriteToLoal(String path, byte[] data)
        {
            if (data == null)
            {
                return false;
            }
            FileStream fs = null;
            bool ok = true;
            try
            {
                fs = new FileStream(path, FileMode.Create);
                fs.Write(data, 0, data.Length);
                fs.Flush();
            }
            catch (Exception e)
            {
                CYBEVIK_Debug.LogError("WriteToLoal:" + path + e.Message);
                ok = false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }
            return ok;
        }
        /// <summary>
        /// 读取Stream 所有数据
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static Byte[] ReadFully(Stream s)
        {
            if (s == null)
            {
                return null;
            }
            Int32 length = 0;
            try
            {
                // Length counts the whole stream, so the caller is expected to pass a stream
                // positioned at its start.
                length = (Int32)s.Length;
            }
            catch (Exception)
            {
                length = -1;
            }
            Int32 bytesRead = 0;
            Byte[] result = null;
            if (length >= 0)
            {
                result = new Byte[length];
                Int32 remaining = length;
                try
                {
                    while (remaining > 0)
                    {
                        bytesRead = s.Read(result, length - remaining, remaining);
                        remaining -= bytesRead;
                    }
                }
                catch (Exception e)
                {
                    CYBEVIK_Debug.LogError("loadLoalStream:" + e.Message);
                }
            }
            else
            {
                Byte[] buffer = new Byte[1024];
                using (System.IO.MemoryStream encoded = new System.IO.MemoryStream())
                {
                    try
                    {
                        while (true)
                        {
                            bytesRead = s.Read(buffer, 0, buffer.Length);
                            if (bytesRead <= 0)
                            {
                                break;
                            }
                            else
                            {
                                encoded.Write(buffer, 0, bytesRead);
                            }
                        }
                        result = encoded.ToArray();
                    }
                    catch (Exception e)
                    {
                        CYBEVIK_Debug.LogError("loadLoalStream:" + e.Message);
                    }
                    finally
                    {
                        buffer = null;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool CheckFileExist(string path)
        {
            return System.IO.File.Exists(path);
        }

        /// <summary>
        /// 获取文件长度
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static int GetFileSize(string path)
        {
            if (System.IO.File.Exists(path) && !System.IO.Directory.Exists(path))
            {
                FileStream fs = new FileStream(path, FileMode.Open);
                if (fs != null)
                {
                    int length = (int)fs.Length;
                    fs.Close();
                    return length;
                }
            }
            return -1;
        }
        /// <summary>
        /// 检查文件夹是否存在
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool CheckDirectoryExist(string path)
        {
            return System.IO.Directory.Exists(path);
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool deleteFile(string filePath)
        {
            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool DeleteDirectory(string path)
        {
            try
            {
                System.IO.Directory.Delete(path, true);
            }
            catch (Exception e)
            {
                CYBEVIK_Debug.LogError("deleteFolder error:" + e.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取字符串类型
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static String GetStringFromBytes(Byte[] bytes)
        {
            return GetStringFromBytes("utf-8", bytes);
        }
        /// <summary>
        /// 从Bytes中获取字符串
        /// </summary>
        /// <param name="encode">utf-8,gb2312</param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static String GetStringFromBytes(string encode, Byte[] bytes)
        {
            string ret = null;
            Encoding encoding = System.Text.Encoding.GetEncoding(encode);
            if (encoding == null)
            {
                return null;
            }
            try
            {
                ret = encoding.GetString(bytes);
            }
            catch (Exception e)
            {
                CYBEVIK_Debug.LogError("GetStringFromBytes error:"+e);
            }
            return ret;
        }
        /// <summary>
        /// Always UTF-8. Unlike the two-argument overload, a null text is passed straight to
        /// GetBytes.
        /// </summary>
        public static byte[] GetBytesFromString(string text)
        {
            return M_UTF8.GetBytes(text);
        }
        public static byte[] GetBytesFromString(string encode,string text)
        {
            if (text == null)
            {
                return null;
            }
            Encoding encoding = System.Text.Encoding.GetEncoding(encode);
            byte[] data = null;
            if (encoding == null)
            {
                return null;
            }
            try
            {
                data = encoding.GetBytes(text);
            }
            catch (System.Exception e)
            {
                CYBEVIK_Debug.LogError("decode exp:" + e.Message);
            }
            return data;
        }

        /// <summary>
        /// HMAC-SHA1 over the UTF-8 bytes of both the key and the message. It returns the raw
        /// 20-byte digest, not a hex or Base64 string.
        /// </summary>
        public static byte[] hash_hmac(string signatureString, string secretKey)
        {
            Encoding encoding = System.Text.Encoding.UTF8;
            HMACSHA1 hmac = new HMACSHA1(encoding.GetBytes(secretKey));
            hmac.Initialize();
            byte[] buffer = encoding.GetBytes(signatureString);
            return hmac.ComputeHash(buffer);
        }
        /// <summary>
        /// ReadInt
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static int ReadInt(BinaryReader reader)
        {
            int l = 0;
            byte[] data = M_ByteBuffer;
            reader.Read(data, 0, 4);
            byte b0 = data[0];
            byte b1 = data[1];
            byte b2 = data[2];
            byte b3 = data[3];
            l = ((b3 & 0xff) << 24) | ((b2 & 0xff) << 16) | ((b1 & 0xff) << 8) | (b0 & 0xff);
            return l;
        }
        /// <summary>
        /// WriteInt
        /// </summary>
        /// <param name="mWriter"></param>
        /// <param name="data"></param>
        public static void WriteInt(BinaryWriter writer, int data)
        {
            //int => byte x4
            byte gt1 = (byte)(data & 0xff);
            byte gt2 = (byte)((data >> 8) & 0xff);
            byte gt3 = (byte)((data >> 16) & 0xff);
            byte gt4 = (byte)((data >> 24) & 0xff);
            writer.Write(gt1);
            writer.Write(gt2);
            writer.Write(gt3);
            writer.Write(gt4);
        }
        /// <summary>
        /// ReadBool
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static bool ReadBool(BinaryReader reader)
        {
            // Reads one byte; any nonzero value is true.
            return reader.ReadBoolean();
        }
        /// <summary>
        /// WriteBool
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="data"></param>
        public static void WriteBool(BinaryWriter writer, bool data)
        {
            writer.Write(data);
        }

        /// <summary>
        /// 读取字符串
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static string ReadString(BinaryReader reader)
        {
            return reader.ReadString();
        }
        /// <summary>
        /// 写字符串
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="data"></param>
        public static void WriteString(BinaryWriter writer, string data)
        {
            writer.Write(data);
        }

        /// <summary>
        /// 读取Bytes
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static byte[] ReadBytes(BinaryReader reader)
        {
            int length = ReadInt(reader);
            byte[] bytes = null;
            if (length >= 0)
            {
                bytes = new byte[length];
            }

            if (length > 0)
            {
                reader.Read(bytes, 0, length);
            }
            return bytes;
        }
        /// <summary>
        /// 写入Bytes
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="data"></param>
        public static void WriteBytes(BinaryWriter writer, byte[] data)
        {
            int length = data.Length;
            WriteInt(writer, length);
            writer.Write(data, 0, length);
        }
        /// <summary>
        /// 如果文件夹不存在则创建
        /// </summary>
        /// <param name="targetPath">/xx/../xx</param>
        /// <param name="relPath">a/b/c or a/b/c.ext</param>
        /// <returns></returns>
        public static bool MakeDir(string targetPath, string relPath)
        {
            if (!MakeDir(targetPath))
            {
                return false;
            }

            if (relPath == null)
            {
                return false;
            }
            //去掉文件名
            if (Path.GetExtension(relPath) != string.Empty)
            {
                relPath = Path.GetDirectoryName(relPath);
            }
            //搜索剩余部分是否存在
            string dirRemain = Path.Combine(targetPath, relPath);
            if (M_ExsitFolders.ContainsKey(dirRemain))
            {
                return true;
            }

            string[] paths = relPath.Split(M_SplitChars);
            StringBuilder pathBuilder = new StringBuilder(targetPath);
            for (int i = 0; i < paths.Length; ++i)
            {
                pathBuilder.Append('/');
                pathBuilder.Append(paths[i]);
                if (!MakeDir(pathBuilder.ToString()))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Returns true at once for a cached path. A missing folder is created, and the result is
        /// whether it now exists; that folder is not cached until a later call finds it. An
        /// existing folder is cached.
        /// </summary>
        static bool MakeDir(string targetPath)
        {
            if (M_ExsitFolders.ContainsKey(targetPath))
            {
                return true;
            }
            if (!Directory.Exists(targetPath))
            {
                try
                {
                    Directory.CreateDirectory(targetPath);
                }
                catch (Exception e)
                {
                    CYBEVIK_Debug.Log("exp:" + e.Message);
                }
                return Directory.Exists(targetPath);
            }
            else
            {
                M_ExsitFolders.Add(targetPath, M_ExsitFolders.Count);
            }
            return true;
        }
        /// <summary>
        /// After this, every path is checked against the disk again. Use it when folders may have
        /// been deleted outside MakeDir.
        /// </summary>
        public static void ClearExsitFoldersTable()
        {
            M_ExsitFolders.Clear();
        }

        /// <summary>
        /// Loads an assembly from its raw image bytes and records it, so LoadCustomType can find
        /// its types. Invalid bytes make Assembly.Load throw, and that exception reaches the
        /// caller.
        /// </summary>
        public static Assembly LoadAssembly(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }
            Assembly ass = Assembly.Load(bytes);
            RecordAssembly(ass);
            return ass;
        }

        public static void RecordAssembly(Assembly assembly)
        {
            if (assembly != null)
            {
                string key = assembly.FullName;
                if (!M_LoadedAssemblies.ContainsKey(key))
                {
                    M_LoadedAssemblies.Add(key, assembly);
                }
            }
        }
        static List<string> M_UnityDll;
        /// <summary>
        /// Assembly names tried by LoadCustomTypeInternal after the recorded assemblies and
        /// Type.GetType have failed. The list is built once, and the same mutable instance is
        /// returned each time, so callers can add names to it.
        /// </summary>
        public static List<string> UnityDll
        {
            get
            {
                if (M_UnityDll == null)
                {
                    M_UnityDll = new List<string>();
                    M_UnityDll.Add("CYBEVIKBase");
                    M_UnityDll.Add("Assembly-CSharp");
                    M_UnityDll.Add("UnityEngine");
                    M_UnityDll.Add("UnityEngine.UI");
                    M_UnityDll.Add("UnityEngine.Network");
                }
                return M_UnityDll;
            }
        }
        /// <summary>
        /// Checks the cache, then runs the full search, and caches only a hit. A miss logs a
        /// warning that lists every recorded assembly, then returns null.
        /// </summary>
        public static Type LoadCustomType(string typeName)
        {
            if (typeName == null)
            {
                return null;
            }
            Type type = null;
            if (typeName != null)
            {
                M_LoadedCustomTypes.TryGetValue(typeName, out type);

                if (type != null)
                {
                    return type;
                }
                type = LoadCustomTypeInternal(typeName);
                if (type != null)
                {
                    M_LoadedCustomTypes.Add(typeName, type);
                    return type;
                }
            }

            string log = "can't find type:" + typeName + "\n";
            log += ("----------Loaded Assemblies----------\n");
            foreach (Assembly ass in M_LoadedAssemblies.Values)
            {
                log += (ass.FullName + "\n");
            }
            log += ("------------------------------------\n");
            CYBEVIK_Debug.LogWarning(log);
            return null;
        }

        /// <summary>
        /// Search order: Types.GetType with each recorded assembly's name; Type.GetType ignoring
        /// case; Types.GetType with each UnityDll name; each recorded assembly's GetType ignoring
        /// case; the executing assembly. If all fail, a name containing a comma is retried by its
        /// short form through LoadCustomType.
        /// </summary>
        static Type LoadCustomTypeInternal(string typeName)
        {
            if (typeName == null)
            {
                return null;
            }
            // Every trailing "[]" is removed first, so "Foo[][]" is searched, and returned, as the
            // element type Foo.
            while (typeName.EndsWith("[]"))
            {
                typeName = typeName.Substring(0, typeName.Length - 2);
            }
            Type type = null;

            foreach (Assembly ass in M_LoadedAssemblies.Values)
            {
                if (ass != null)
                {
                    try
                    {

                        type = Types.GetType(typeName, ass.FullName);
                    }
                    catch (Exception e)
                    {
                        CYBEVIK_Debug.LogError("EX0:" + e.Message);
                    }
                    if (type != null)
                    {
                        return type;
                    }
                }
            }

            try
            {

                type = Type.GetType(typeName, false, true);
            }
            catch (Exception e)
            {
                CYBEVIK_Debug.LogError("EX1:" + e.Message);
            }
            if (type != null)
            {
                return type;
            }

            List<string> unityDll = UnityDll;
            foreach (string dll in unityDll)
            {

                try
                {

                    type = Types.GetType(typeName, dll);
                }
                catch (Exception e)
                {
                    CYBEVIK_Debug.LogError("EX2:" + e.Message);
                }
                if (type != null)
                {
                    return type;
                }
            }

            foreach (Assembly ass in M_LoadedAssemblies.Values)
            {
                if (ass != null)
                {
                    try
                    {

                        type = ass.GetType(typeName, false, true);
                    }
                    catch (Exception e)
                    {
                        CYBEVIK_Debug.LogError("EX3:" + e.Message);
                    }
                    if (type != null)
                    {
                        return type;
                    }
                }
            }


            try
            {
                type = Assembly.GetExecutingAssembly().GetType(typeName, false, true);
            }
            catch (Exception)
            {
            }
            if (type != null)
            {
                return type;
            }
            // Example: "Game.Foo, GameAsm" is retried as "Game.Foo". The short name has no comma,
            // so the recursion stops after one level. The hit is also cached under the short name.
            String shortName = getShortTypeName(typeName);
            if (!shortName.Equals(typeName))
            {
                return LoadCustomType(shortName);
            }
            return null;
        }


        /// <summary>
        /// Keeps the text before the first comma, or the whole name when there is no comma.
        /// </summary>
        public static String getShortTypeName(string typeName)
        {
            int index = typeName.IndexOf(",");
            if (index >= 0)
            {
                typeName = typeName.Substring(0, index);
            }
            return typeName;
        }
        /// <summary>
        /// Uses the runtime type, so a derived object gets its derived type's fields.
        /// </summary>
        public static List<FieldInfo> GetAllSerializeField(object obj)
        {

            if (obj == null)
            {
                return null;
            }
            return GetAllSerializeField(obj.GetType());
        }

        

        /// <summary>
        /// Computes the list once per type and returns the cached list afterwards. A null type
        /// returns null.
        /// </summary>
        public static List<FieldInfo> GetAllSerializeField(Type type)
        {
            if (type == null)
            {
                return null;
            }
            if (SerializeFields.ContainsKey(type))
            {
                return SerializeFields[type];
            }
            List<FieldInfo> fields = FindSerializeFieldsRecursive(type);
            SerializeFields.Add(type, fields);


            return fields;
        }
        /// <summary>
        /// 字段可以继承
        /// </summary>
        /// <param name="type"></param>
        /// <param name="fields"></param>
        protected static List<FieldInfo> FindSerializeFieldsRecursive(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
                Dictionary<string, FieldInfo> filter = new Dictionary<string, FieldInfo>();

                Type typeCur = type;
                do
                {
                    FindSerializeFields(filter, typeCur);

                    typeCur = typeCur.BaseType;
                } while (typeCur != null);

                foreach (FieldInfo fieldInfo in filter.Values)
                {
                    fields.Add(fieldInfo);
                }

                Type ignoreType = typeof(System.NonSerializedAttribute);
                Type hideType = typeof(UnityEngine.HideInInspector);

                //移除不进行序列化的属性
                for (int i = 0; i < fields.Count; i++)
                {
                    FieldInfo fieldInfo = fields[i];
                    object[] irl = fieldInfo.GetCustomAttributes(true);
                    bool isIngore = false;
                    if (irl.Length > 0)
                    {
                        foreach (object att in irl)
                        {
                            Type attType = att.GetType();
                            if (attType.Equals(ignoreType) || attType.Equals(hideType))
                            {
                                isIngore = true;
                                break;
                            }
                        }
                    }
                    if (isIngore)
                    {
                        fields.RemoveAt(i);
                        i--;
                    }
                }
                return fields;
        }

        /// <summary>
        /// Collects public instance fields, plus non-public instance fields carrying
        /// SerializeField. Attribute types are compared exactly, so a subclass of SerializeField
        /// does not count. The first field recorded under a name is kept.
        /// </summary>
        protected static void FindSerializeFields(Dictionary<string,FieldInfo> fieldTable, Type type)
        {

            FieldInfo[] ptmFields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo fieldInfo in ptmFields)
            {
                if (!fieldTable.ContainsKey(fieldInfo.Name))
                {
                    fieldTable.Add(fieldInfo.Name, fieldInfo);
                }
            }

            Type serialField = typeof(UnityEngine.SerializeField);
            FieldInfo[] seriFields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (FieldInfo fieldInfo in seriFields)
            {
                object[] irl = fieldInfo.GetCustomAttributes(true);
                if (irl.Length > 0)
                {
                    foreach (object att in irl)
                    {
                        Type attType = att.GetType();
                        if (attType.Equals(serialField))
                        {
                            if (!fieldTable.ContainsKey(fieldInfo.Name))
                            {
                                fieldTable.Add(fieldInfo.Name, fieldInfo);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds "Namespace.Type, full assembly name". LoadCustomType accepts this form, and falls
        /// back to the text before the comma when needed.
        /// </summary>
        public static string GetFullAssemblyName(Type type)
        {
            return Assembly.CreateQualifiedName(type.Assembly.FullName, type.FullName);
        }
        /// <summary>
        /// Called by the JSON layer through CaltavelJsonUtil. ToArray gives it a copy, so the
        /// cached list cannot be changed through the returned array.
        /// </summary>
        public override FieldInfo[] GetCustomFields(Type type)
        {
            return GetAllSerializeField(type).ToArray();
        }
        public override Type GetCustomType(string typename)
        {
            return LoadCustomType(typename);
        }
        /// <summary>
        /// Forces field lists to be rebuilt, for example after new assemblies have been loaded.
        /// </summary>
        public static void ClearAllSerializeField()
        {
            SerializeFields.Clear();
        }
        public static List<string> ListFiles(string folderPath, params string[] extesions)
        {
            folderPath = folderPath.Replace("\\", "/");
            string path = folderPath.TrimEnd('\\', '/');
            List<string> fileList = new List<string>();
            List<string> exList = new List<string>();
            foreach (string ex in extesions)
            {
                exList.Add(ex.ToLower());
            }
            if (System.IO.Directory.Exists(path))
            {
                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(path);
                System.IO.FileInfo[] files = directoryInfo.GetFiles("*.*", System.IO.SearchOption.AllDirectories);
                foreach (System.IO.FileInfo file in files)
                {
                    string fileExtension = file.Extension.ToLower();
                    if (fileExtension.Equals(".meta"))
                    {
                        continue;
                    }
                    if (extesions != null && extesions.Length > 0 && !exList.Contains(fileExtension))
                    {
                        continue;
                    }
                    string stampFilePath = file.FullName.Replace("\\", "/");
                    stampFilePath = stampFilePath.Replace(path + "/", string.Empty);
                    fileList.Add(stampFilePath);

                }
            }
            return fileList;
        }
        #endregion
    }
}
