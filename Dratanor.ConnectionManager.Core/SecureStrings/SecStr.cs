using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace Dratanor.ConnectionManager.SecureStrings
{
    /// <summary>
    /// A secret string kept in unmanaged memory (UTF-8), so that it can be handed to native code
    /// by pointer and length, and wiped when disposed.
    /// </summary>
    public sealed class SecStr : IDisposable, IEquatable<SecStr>
    {
        private IntPtr pointer;
        private int length;

        public SecStr(string plainText)
        {
            var bytes = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
            Allocate(bytes);
            Array.Clear(bytes);
        }

        private SecStr()
        {
        }

        /// <summary>
        /// Copies a secret from native memory.
        /// </summary>
        public static SecStr FromHandle(nint handle, int length)
        {
            var bytes = new byte[Math.Max(0, length)];
            if (handle != IntPtr.Zero && length > 0)
            {
                Marshal.Copy(handle, bytes, 0, length);
            }
            var secStr = new SecStr();
            secStr.Allocate(bytes);
            Array.Clear(bytes);
            return secStr;
        }

        public int Length => length;

        public bool IsEmpty => length == 0;

        /// <summary>
        /// The pointer to the UTF-8 bytes and their count; valid until the object is disposed.
        /// </summary>
        public (IntPtr pointer, int length) GetHandle()
        {
            return (pointer, length);
        }

        public string GetPlainText()
        {
            if (pointer == IntPtr.Zero || length == 0)
            {
                return string.Empty;
            }
            var bytes = new byte[length];
            Marshal.Copy(pointer, bytes, 0, length);
            var text = Encoding.UTF8.GetString(bytes);
            Array.Clear(bytes);
            return text;
        }

        /// <summary>
        /// Hands the plain text to the action only for the duration of the call.
        /// </summary>
        public void UseString(Action<string> action)
        {
            action(GetPlainText());
        }

        /// <summary>
        /// Hands the plain text to the function only for the duration of the call; answers its result.
        /// </summary>
        public T UseString<T>(Func<string, T> function)
        {
            return function(GetPlainText());
        }

        public SecStr Copy()
        {
            var (handle, count) = GetHandle();
            return FromHandle(handle, count);
        }

        private void Allocate(byte[] bytes)
        {
            length = bytes.Length;
            pointer = Marshal.AllocHGlobal(Math.Max(1, length));
            Marshal.Copy(bytes, 0, pointer, length);
        }

        public bool Equals(SecStr other)
        {
            if (other is null)
            {
                return false;
            }
            if (other.length != length)
            {
                return false;
            }
            for (int i = 0; i < length; i++)
            {
                if (Marshal.ReadByte(pointer, i) != Marshal.ReadByte(other.pointer, i))
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Equals(object obj) => Equals(obj as SecStr);

        public override int GetHashCode() => length;

        public void Dispose()
        {
            if (pointer != IntPtr.Zero)
            {
                for (int i = 0; i < length; i++)
                {
                    Marshal.WriteByte(pointer, i, 0);
                }
                Marshal.FreeHGlobal(pointer);
                pointer = IntPtr.Zero;
                length = 0;
            }
            GC.SuppressFinalize(this);
        }

        ~SecStr()
        {
            if (pointer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pointer);
            }
        }
    }

    public static class SecStrExtensions
    {
        /// <summary>
        /// True for null, empty or white-space-only secrets.
        /// </summary>
        public static bool IsNullOrWhiteSpace(this SecStr secStr)
        {
            return secStr == null || secStr.IsEmpty || string.IsNullOrWhiteSpace(secStr.GetPlainText());
        }

        /// <summary>
        /// Copies a SecStr into a SecureString (null gives an empty one).
        /// </summary>
        public static SecureString ToSecureString(this SecStr secStr)
        {
            var secure = new SecureString();
            secStr?.UseString(text =>
            {
                foreach (var character in text)
                {
                    secure.AppendChar(character);
                }
            });
            return secure;
        }

        public static SecStr ToSecStr(this string plainText)
        {
            return plainText == null ? null : new SecStr(plainText);
        }

        /// <summary>
        /// Copies a SecureString into a SecStr (null stays null).
        /// </summary>
        public static SecStr ToSecStr(this SecureString secureString)
        {
            if (secureString == null)
            {
                return null;
            }
            var bstr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            try
            {
                return new SecStr(Marshal.PtrToStringUni(bstr, secureString.Length));
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(bstr);
            }
        }
    }
}
