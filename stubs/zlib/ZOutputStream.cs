// Stand-in for zlib.net (ComponentAce.Compression.Libs.zlib): only the members this project calls.
// It hands on to .NET's System.IO.Compression.ZLibStream and keeps the zlib wire format (RFC 1950).
using System;
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
    public sealed class zlibConst
    {
        public const int Z_BEST_COMPRESSION = 9;
    }

    // Written data goes to the given stream: deflated when made with a level, inflated otherwise.
    // Closing finishes the data and closes the given stream, as zlib.net does.
    public class ZOutputStream : Stream
    {
        Stream out_Renamed;
        readonly ZLibStream deflater;
        readonly MemoryStream inflateBuffer;

        public ZOutputStream(Stream out_Renamed)
        {
            this.out_Renamed = out_Renamed;
            inflateBuffer = new MemoryStream();
        }

        public ZOutputStream(Stream out_Renamed, int level)
        {
            this.out_Renamed = out_Renamed;
            // Levels 2 to 8 all become Optimal here, unlike zlib.net, which deflates at the level
            // number given.
            CompressionLevel l = level == 0 ? CompressionLevel.NoCompression
                : level == 1 ? CompressionLevel.Fastest
                : level == zlibConst.Z_BEST_COMPRESSION ? CompressionLevel.SmallestSize : CompressionLevel.Optimal;
            deflater = new ZLibStream(out_Renamed, l, true);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // Inflating waits for Dispose here, while zlib.net writes inflated output as data is
            // written.
            if (deflater != null) deflater.Write(buffer, offset, count);
            else inflateBuffer.Write(buffer, offset, count);
        }

        public override void Flush()
        {
            if (deflater != null) deflater.Flush();
            out_Renamed.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && out_Renamed != null)
            {
                if (deflater != null) deflater.Dispose();
                else
                {
                    inflateBuffer.Position = 0;
                    using (ZLibStream inflater = new ZLibStream(inflateBuffer, CompressionMode.Decompress))
                        inflater.CopyTo(out_Renamed);
                }
                out_Renamed.Close();
                out_Renamed = null;
            }
            base.Dispose(disposing);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return out_Renamed != null; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
