using System.Diagnostics.CodeAnalysis;
using System;
using System.IO;
using System.Text;

namespace App.Interop
{
	public class BufferedFileReader : CydaRo.SDK.DisposableObject
	{
        public const long Unset = -1L;

        private byte[] buffer;
        private FileStream stream;
        private long fileLength;
        private int bufferIndex;
        private int bufferCapacity;
        private Encoding encoding = System.Text.Encoding.UTF8;

        private long bufferEnd = -1L;
        private long bufferStart = -1L;
        private string fileName = string.Empty;

        public BufferedFileReader()
        {
        }

        public BufferedFileReader(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize)
        {
            Open(path, mode, access, share, bufferSize);
        }

        public void ReadBytes(byte[] target, int count, bool backward)
        {
            if (count > GetAvailable(backward))
            {
                FillBuffer(backward, false);
                if (count > GetAvailable(backward))
                {
                    throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.DataOverrun);
                }
            }
            if (backward)
            {
                bufferIndex -= count;
                System.Array.ConstrainedCopy(buffer, bufferIndex, target, 0, count);
            }
            else
            {
                Array.ConstrainedCopy(buffer, bufferIndex, target, 0, count);
                bufferIndex += count;
            }
        }

        public string ReadLine(int maxLength, bool backward)
        {
            string line = string.Empty;
            int required = maxLength + 1;
            if (required > GetAvailable(backward))
            {
                FillBuffer(backward, false);
            }
            int length = 0;
            int index = bufferIndex;
            if (backward)
            {
                index--;
                while (index >= 0)
                {
                    if ((buffer[index] != 13) && (buffer[index] != 10))
                    {
                        break;
                    }
                    index--;
                }
                while (index >= 0)
                {
                    if ((buffer[index] == 13) || (buffer[index] == 10))
                    {
                        break;
                    }
                    length++;
                    if (length == maxLength)
                    {
                        throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.DataOverrun);
                    }
                    index--;
                }
                if (index >= 0)
                {
                    index++;
                }
                else
                {
                    index = 0;
                }
                line = encoding.GetString(buffer, index, length);
                bufferIndex = index;
            }
            else
            {
                int dataLength = BufferSize;
                while (index < dataLength)
                {
                    if ((buffer[index] == 13) || (buffer[index] == 10))
                    {
                        break;
                    }
                    length++;
                    if (length == maxLength)
                    {
                        throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.DataOverrun);
                    }
                    index++;
                }
                while (index < dataLength)
                {
                    if ((buffer[index] != 13) && (buffer[index] != 10))
                    {
                        break;
                    }
                    index++;
                }
                line = encoding.GetString(buffer, bufferIndex, length);
                bufferIndex = index;
            }
            if (length > 0)
            {
                return line;
            }
            return null;
        }

        public string ReadZeroTerminated(int maxLength, bool backward)
        {
            string text = string.Empty;
            int required = maxLength + 1;
            if (required > GetAvailable(backward))
            {
                FillBuffer(backward, false);
                if (GetAvailable(backward) == 0)
                {
                    throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.DataOverrun);
                }
            }
            int skip = 0;
            int length = 0;
            int index = bufferIndex;
            if (backward)
            {
                index--;
                while (index >= 0)
                {
                    if (buffer[index] != 0)
                    {
                        length++;
                    }
                    else if (length == 0)
                    {
                        length = 1;
                    }
                    else
                    {
                        skip = 1;
                        break;
                    }
                    if (length == maxLength)
                    {
                        throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.DataOverrun);
                    }
                    index--;
                }
                if (index < 0)
                {
                    index = 0;
                }
                text = encoding.GetString(buffer, index, length);
                bufferIndex = index;
            }
            else
            {
                int dataLength = BufferSize;
                while (index < dataLength)
                {
                    if (buffer[index] != 0)
                    {
                        length++;
                    }
                    else if (length == 0)
                    {
                        skip = 1;
                    }
                    else
                    {
                        length++;
                        index++;
                        break;
                    }
                    if (length == maxLength)
                    {
                        throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.DataOverrun);
                    }
                    index++;
                }
                if (index > dataLength)
                {
                    index = dataLength;
                }
                text = encoding.GetString(buffer, bufferIndex + skip, length);
                bufferIndex = index;
            }
            return text;
        }

        private void FillBuffer(bool backward, bool restart)
        {
            long position;
            if (restart || (BufferSize == 0))
            {
                if (backward)
                {
                    position = fileLength;
                }
                else
                {
                    position = 0L;
                }
            }
            else
            {
                long available = GetAvailable(backward);
                if (backward)
                {
                    position = bufferStart + available;
                }
                else
                {
                    position = bufferEnd - available;
                }
            }
            LoadBuffer(position, backward);
        }

        private void LoadBuffer(long position, bool backward)
        {
            int count = bufferCapacity;
            long length = fileLength;
            if (count <= length)
            {
                long previousStart = bufferStart;
                if (backward)
                {
                    bufferStart = position - count;
                    bufferIndex = count;
                    if (bufferStart < 0L)
                    {
                        bufferIndex += (int) bufferStart;
                        bufferStart = 0L;
                    }
                }
                else
                {
                    bufferStart = position;
                    bufferIndex = 0;
                    long end = bufferStart + count;
                    if (end > length)
                    {
                        bufferStart = length - count;
                        bufferIndex += (int) (end - length);
                    }
                }
                if (previousStart != bufferStart)
                {
                    stream.Seek(bufferStart, SeekOrigin.Begin);
                }
                else
                {
                    return;
                }
            }
            else
            {
                bufferStart = 0L;
                bufferIndex = (int)position;
                count = (int)length;
                stream.Seek(0L, SeekOrigin.Begin);
            }
            int offset = 0;
            count = stream.Read(buffer, offset, count);
            bufferEnd = bufferStart + count;
        }

        public void Seek(long position, bool backward)
        {
            if (((BufferSize == 0) || ((position < bufferStart) || (position > bufferEnd))) || ((position == bufferEnd) && !backward))
            {
                LoadBuffer(position, backward);
                if (((BufferSize == 0) || ((position < bufferStart) || (position > bufferEnd))) || ((position == bufferEnd) && !backward))
                {
                    throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.BOF);
                }
            }
            else
            {
                bufferIndex = (int)(position - bufferStart);
            }
        }

        public void ClearBuffer()
        {
            if (buffer != null)
            {
                buffer = null;
                bufferCapacity = 0;
                bufferEnd = -1L;
                bufferStart = -1L;
            }
        }

        private int GetAvailable(bool backward)
        {
            if (backward)
            {
                return bufferIndex;
            }
            return (BufferSize - bufferIndex);
        }

        public static bool DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        public static bool DeleteWithExtension(string path, string extension)
        {
            string changedPath = Path.ChangeExtension(path, extension);
            return DeleteFile(changedPath);
        }

        protected override bool PerformDisposeOperation()
        {
            bool flag = base.PerformDisposeOperation();
            if (flag)
            {
                Close(true);
            }
            return flag;
        }

        public void Close(bool clearBuffer)
        {
            if (clearBuffer)
            {
                ClearBuffer();
            }
            if (IsOpen)
            {
                stream.Dispose();
                stream = null;
            }
        }

        public void Open(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize)
        {
            try
            {
                fileName = path;
                this.fileLength = GetFileLength(fileName);

                stream = new FileStream(path, mode, access, share);
                BufferSize = bufferSize;
            }
            catch (Exception exception)
            {
                Close(true);
                throw exception;
            }
        }

        public static Encoding DetectEncoding(string path)
        {
            Encoding defaultEncoding = System.Text.Encoding.Default;
            byte[] bom = new byte[5];
            FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
            stream.Read(bom, 0, 5);
            stream.Close();
            if ((((bom[0] == 0xef) && (bom[1] == 0xbb)) && (bom[2] == 0xbf))) defaultEncoding = System.Text.Encoding.UTF8;
            else if (((bom[0] == 0xff) && (bom[1] == 0xfe))) defaultEncoding = System.Text.Encoding.Unicode;
            else if ((((bom[0] == 0) && (bom[1] == 0)) && ((bom[2] == 0xfe) && (bom[3] == 0xff)))) defaultEncoding = System.Text.Encoding.UTF32;
            else if ((((bom[0] == 0x2b) && (bom[1] == 0x2f)) && (bom[2] == 0x76))) defaultEncoding = System.Text.Encoding.UTF7;
            return defaultEncoding;
        }

        public static long GetFileLength(string path)
        {
            long length = 0L;
            try
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    FileInfo info = new FileInfo(path);
                    length = info.Length;
                }
            }
            catch
            {
            }
            return length;
        }

        public static bool MoveFile(string source, string destination)
        {
            try
            {
                DeleteFile(destination);
                if (File.Exists(source))
                {
                    File.Move(source, destination);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        public byte[] Buffer
        {
            get
            {
                return buffer;
            }
        }
        public long Position
        {
            get
            {
                if (bufferStart == -1L)
                {
                    return 0L;
                }
                return (bufferStart + bufferIndex);
            }
        }
        public int BufferIndex
        {
            get
            {
                return bufferIndex;
            }
            set
            {
                bufferIndex = value;
            }
        }
        public int BufferSize
        {
            get
            {
                if (bufferStart == -1L)
                {
                    return 0;
                }
                return (int)(bufferEnd - bufferStart);
            }
            set
            {
                ClearBuffer();
                if (value > 0)
                {
                    buffer = new byte[value];
                    bufferCapacity = value;
                    bufferIndex = 0;
                }
            }
        }
        public long FileLength
        {
            get
            {
                return this.fileLength;
            }
        }
        public bool IsOpen
        {
            get
            {
                return (stream != null);
            }
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }
        }
	}
}
