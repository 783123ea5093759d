// Stand-in for SevenZip.Compression.LZMA.Encoder and Decoder (7-Zip LZMA SDK), handing on to SharpCompress.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    /// <summary>Raw LZMA encoder: WriteCoderProperties gives the 5 property bytes, Code the stream without header.</summary>
    public class Encoder : IWriteCoderProperties
    {
        private readonly LzmaEncoderProperties m_props = LzmaEncoderProperties.Default;

        public void WriteCoderProperties(Stream outStream)
        {
            byte[] p;
            using (LzmaStream probe = new LzmaStream(m_props, false, new KeepOpenStream(Stream.Null))) p = probe.Properties;
            outStream.Write(p, 0, p.Length);
        }

        /// <summary>Encodes inSize bytes (all the rest when negative) from inStream's position; outSize is unused.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            long done = 0;
            using (LzmaStream lz = new LzmaStream(m_props, false, new KeepOpenStream(outStream)))
            {
                byte[] buf = new byte[1 << 16];
                while (inSize < 0 || done < inSize)
                {
                    int want = inSize < 0 ? buf.Length : (int)Math.Min(buf.Length, inSize - done);
                    int n = inStream.Read(buf, 0, want);
                    if (n <= 0) break;
                    lz.Write(buf, 0, n);
                    done += n;
                    if (progress != null) progress.SetProgress(done, -1);
                }
            }
        }
    }

    /// <summary>Raw LZMA decoder for the properties given by SetDecoderProperties.</summary>
    public class Decoder : ISetDecoderProperties
    {
        private byte[] m_props;

        public void SetDecoderProperties(byte[] properties)
        {
            if (properties == null || properties.Length < 5) throw new ArgumentException("LZMA properties need 5 bytes");
            m_props = (byte[])properties.Clone();
        }

        /// <summary>Writes outSize decoded bytes (to the stream's end marker when negative); inSize is not trusted
        /// (LzmaUtil passes the whole file length, header included).</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            if (m_props == null) throw new InvalidOperationException("SetDecoderProperties was not called");
            using (LzmaStream lz = new LzmaStream(m_props, new KeepOpenStream(inStream), -1, outSize))
            {
                byte[] buf = new byte[1 << 16];
                long done = 0;
                while (outSize < 0 || done < outSize)
                {
                    int want = outSize < 0 ? buf.Length : (int)Math.Min(buf.Length, outSize - done);
                    int n = lz.Read(buf, 0, want);
                    if (n <= 0) break;
                    outStream.Write(buf, 0, n);
                    done += n;
                    if (progress != null) progress.SetProgress(-1, done);
                }
                if (outSize >= 0 && done < outSize) throw new EndOfStreamException("LZMA data ends after " + done + " of " + outSize + " bytes");
            }
        }
    }

    /// <summary>Passes everything on but leaves the inner stream open when closed.</summary>
    internal sealed class KeepOpenStream : Stream
    {
        private readonly Stream m_inner;
        public KeepOpenStream(Stream inner) { m_inner = inner; }
        public override bool CanRead { get { return m_inner.CanRead; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return m_inner.CanWrite; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override void Flush() { m_inner.Flush(); }
        public override int Read(byte[] buffer, int offset, int count) { return m_inner.Read(buffer, offset, count); }
        public override void Write(byte[] buffer, int offset, int count) { m_inner.Write(buffer, offset, count); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
