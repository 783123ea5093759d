/*
 * Compresses a memory stream into an LZMA file and reads it back. The file holds the 5 encoder
 * property bytes, then the uncompressed length as an 8-byte long in the platform's byte order,
 * then the compressed data. Errors are logged and swallowed, so a failed compress can leave a
 * partial file.
 */
using SevenZip;
using System;
using System.IO;
using CYBEVIK.Util.Debuger;

namespace CYBEVIK.Util.zip
{
    public class LzmaUtil
    {
        public LzmaUtil()
        { }

        public static void Compress(MemoryStream ms, string outPath, ICodeProgress progress)
        {
            SevenZip.Compression.LZMA.Encoder encoder = new SevenZip.Compression.LZMA.Encoder();
            FileStream fs = null;
            try{
                fs = new FileStream(outPath, FileMode.Create);
                encoder.WriteCoderProperties(fs);
                fs.Write(BitConverter.GetBytes(ms.Length), 0, 8);
                // Encodes from ms's current position, so the caller must rewind ms first;
                // PackFolder.WriteToFile does this.
                encoder.Code(ms, fs, ms.Length, -1, progress);
                fs.Flush();
            }catch(Exception exp){
                CYBEVIK_Debug.Log("exp:" + exp);
            }finally{
                if (fs != null) {
                    fs.Close();
                    fs = null;
                }
            }
        }

        public static void Compress(MemoryStream ms, string outPath)
        {
            Compress(ms, outPath, null);
        }


        public static MemoryStream DeCompress(string inPath, ICodeProgress progress)
        {
            SevenZip.Compression.LZMA.Decoder decoder = new SevenZip.Compression.LZMA.Decoder();
            FileStream fs = null;
            MemoryStream ms = null;
            try
            {
                fs = new FileStream(inPath, FileMode.Open);
                ms = new MemoryStream();
                // Reads the header in the same order Compress wrote it: properties first, then the
                // length that bounds the output.
                int propertiesSize = 5;
                byte[] properties = new byte[propertiesSize];
                fs.Read(properties, 0, properties.Length);
                byte[] fileLengthBytes = new byte[8];
                fs.Read(fileLengthBytes, 0, 8);
                long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
                decoder.SetDecoderProperties(properties);
                decoder.Code(fs, ms, fs.Length, fileLength, progress);
                ms.Flush();
            }
            catch (System.Exception exp)
            {
                CYBEVIK_Debug.Log("exp:" + exp);
            }
            finally
            {
                if (fs != null) {
                    fs.Close();
                    fs = null;
                }
            }
            // The returned stream is left at its end, so callers must seek to 0 before reading. If
            // an error happens before it is created, null is returned.
            return ms;
        }

        public static MemoryStream DeCompress(string inPath)
        {
            return DeCompress(inPath, null);
        }
    }
}
