/*
 * Wraps a response stream so that every write goes both to the real output and to an in-memory
 * copy. ReadStream later decodes the copy as UTF-8 text. Length and Position describe the copy,
 * and reading, seeking and resizing are not supported.
 */
using System.IO;
using System.Text;

namespace RENVENIX.Common
{
    /// <summary>
    /// 响应过滤流：照常写出，同时留一份副本供请求日志读取
    /// </summary>
    public class OutputFilterStream : Stream
    {
        private readonly Stream inner;
        private readonly MemoryStream copy = new MemoryStream();

        public OutputFilterStream(Stream inner)
        {
            this.inner = inner;
        }

        public string ReadStream()
        {
            return Encoding.UTF8.GetString(copy.ToArray());
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { return copy.Length; } }
        public override long Position { get { return copy.Position; } set { } }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // The copy is written first, so its bytes reach ReadStream even if the inner write
            // then throws. The copy grows for the whole response and is never cleared.
            copy.Write(buffer, offset, count);
            inner.Write(buffer, offset, count);
        }

        public override void Flush()
        {
            inner.Flush();
        }

        public override void Close()
        {
            // Closing this stream also closes the wrapped stream.
            inner.Close();
            base.Close();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new System.NotSupportedException();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new System.NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new System.NotSupportedException();
        }
    }
}
