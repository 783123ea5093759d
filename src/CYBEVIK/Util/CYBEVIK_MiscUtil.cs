/*
 * Static helpers. One parses a string into an int and keeps the old value if parsing fails. Two
 * copy a marshalable struct to and from a byte array through a temporary unmanaged buffer. Three
 * work on '/'-separated paths: comparing them segment by segment, trimming to the last segment, or
 * taking the file name.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.InteropServices;
using CYBEVIK.Util.zip;
using CYBEVIK.App;

namespace CYBEVIK.Util
{
    public class CYBEVIK_MiscUtil
    {
        public CYBEVIK_MiscUtil()
        { }

        static public void StringToInt(string str, ref int number) {
            try{ 
                // Any failure, such as null, bad format or overflow, is swallowed, and number
                // keeps the value it had before the call.
                number = int.Parse(str);
            } catch(Exception){ }
        }

        static public byte[] StructToBytes(ref object structObj) {
            int size = Marshal.SizeOf(structObj);
            // The unmanaged buffer is sized from the marshaled layout and freed in finally, even
            // when marshaling throws.
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try {
                Marshal.StructureToPtr(structObj, buffer, false);
                byte[] bytes = new byte[size];
                Marshal.Copy(buffer, bytes, 0, size);
                return bytes;
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
        }

        static public object BytesToStruct(byte[] bytes, Type strcutType) {
            if (bytes == null || strcutType == null) {
                return null;
            }

            // Size comes from the struct type, not the array: a longer array has its extra bytes
            // ignored, and a shorter one makes Marshal.Copy throw.
            int size = Marshal.SizeOf(strcutType);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try {
                Marshal.Copy(bytes, 0, buffer, size);
                return Marshal.PtrToStructure(buffer, strcutType);
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
        }

        public static string getFileName(string filePath) {
            return Path.GetFileName(filePath);
        }

        /// <summary>
        /// 检验资源是否在指定的路径
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns></returns>
        public static bool matchPath(string path1, string path2)
        {
            if(path1 == null || path2 == null){
                return false;
            }

            char[] charArr = new char[] { '/' };
            // Compares the paths one '/' segment at a time, so both must have the same number of
            // segments.
            string[] strArr1 = path1.Split(charArr);
            string[] strArr2 = path2.Split(charArr);
            if(strArr1.Length != strArr2.Length){
                return false;
            }

            for(int i=0; i<strArr1.Length; i++){
                if (strArr1[i].Equals(strArr2[i])) {
                    continue;
                }

                // A ".." on either side matches any segment: "a/../c" matches "a/b/c", but "a/b"
                // does not match "a/b/c". Other segments must be equal under ordinal,
                // case-sensitive comparison.
                if(strArr1[i].Equals("..") || strArr2[i].Equals("..")){
                    continue;
                }

                return false;
            }

            return true;
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
        }

        /// <summary>
        /// /aa/dd/ff  ==========> ff
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string TrimLeftSlash(string str) {
            if (str == null) {
                return str;
            }

            // Returns whatever follows the last '/'. A string with no '/' comes back unchanged,
            // and one ending in '/' gives an empty string.
            int lastInd = str.LastIndexOf("/");

            if (lastInd >= 0) {
                str = str.Substring(lastInd + 1);
            }
            return str;
        }
    }
}
