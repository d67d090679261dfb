// Stands in for macOS's /usr/lib/libSystem.dylib where the program calls it through DllImport
// (sysctlbyname). The program's [DllImport] resolves, through a DllImportResolver, to a tiny shared
// library written at run time: its one export jumps to the managed implementation below, which
// answers from what Linux reports (/proc/cpuinfo). No compiler is needed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace AppKit
{
    static unsafe class SystemLibrary
    {
        const string LibraryPath = "/usr/lib/libSystem.dylib";
        const int ErrorNoEntry = -1;

        static readonly HashSet<Assembly> registered = new HashSet<Assembly> ();
        static readonly object sync = new object ();
        static IntPtr handle;
        static bool loaded;

        /// <summary>Resolves the system library's name for an assembly's DllImports (once per assembly).</summary>
        internal static void Register (Assembly assembly)
        {
            if (assembly is null || assembly.IsDynamic)
                return;
            lock (sync) {
                if (!registered.Add (assembly))
                    return;
            }
            try {
                NativeLibrary.SetDllImportResolver (assembly, Resolve);
            } catch (InvalidOperationException) {
                // The assembly has a resolver of its own.
            }
        }

        static IntPtr Resolve (string libraryName, Assembly assembly, DllImportSearchPath? searchPath)
        {
            if (libraryName != LibraryPath && libraryName != "libSystem.dylib" && libraryName != "libSystem")
                return IntPtr.Zero;
            lock (sync) {
                if (!loaded) {
                    loaded = true;
                    handle = Load ();
                }
                return handle;
            }
        }

        // ---- the export ---------------------------------------------------------------------

        /// <summary>
        /// sysctlbyname(name, oldp, oldlenp, newp, newlen): with no buffer, the value's size goes
        /// into *oldlenp; with one, the value is copied (ENOMEM-style failure when it is too small).
        /// Only reading is supported; an unknown name fails.
        /// </summary>
        [UnmanagedCallersOnly]
        static int SysctlByName (byte* name, IntPtr oldp, IntPtr oldlenp, IntPtr newp, uint newlen)
        {
            try {
                var value = Value (Marshal.PtrToStringUTF8 ((IntPtr) name));
                if (value is null || oldlenp == IntPtr.Zero)
                    return ErrorNoEntry;
                if (oldp == IntPtr.Zero) {
                    Marshal.WriteInt64 (oldlenp, value.Length);
                    return 0;
                }
                var capacity = Marshal.ReadInt64 (oldlenp);
                var count = (int) Math.Min (capacity, value.Length);
                Marshal.Copy (value, 0, oldp, count);
                Marshal.WriteInt64 (oldlenp, count);
                return count < value.Length ? -1 : 0;
            } catch (Exception) {
                return -1;
            }
        }

        /// <summary>The bytes a sysctl name holds here; null for names Linux has no answer for.</summary>
        static byte [] Value (string name)
        {
            switch (name) {
            case "machdep.cpu.brand_string":
                return Encoding.UTF8.GetBytes (ProcessorName () + "\0");
            default:
                return null;
            }
        }

        static string ProcessorName ()
        {
            try {
                var lines = File.ReadAllLines ("/proc/cpuinfo");
                foreach (var key in new [] { "model name", "Hardware", "Processor" }) {
                    var line = lines.FirstOrDefault (item => item.StartsWith (key, StringComparison.Ordinal) && item.Contains (':'));
                    if (line is not null)
                        return line.Substring (line.IndexOf (':') + 1).Trim ();
                }
            } catch (IOException) {
            } catch (UnauthorizedAccessException) {
            }
            return RuntimeInformation.ProcessArchitecture + " processor, " + Environment.ProcessorCount + " cores";
        }

        // ---- the shared library -------------------------------------------------------------

        /// <summary>Writes the shim library to a temporary file, loads it and deletes the file; zero when it cannot load here.</summary>
        static IntPtr Load ()
        {
            if (!OperatingSystem.IsLinux ())
                return IntPtr.Zero;
            var target = (ulong) (IntPtr) (delegate* unmanaged<byte*, IntPtr, IntPtr, IntPtr, uint, int>) &SysctlByName;
            ushort machine;
            byte [] code;
            switch (RuntimeInformation.ProcessArchitecture) {
            case Architecture.X64:
                // movabs rax, target; jmp rax
                machine = 62;
                code = new byte [] { 0x48, 0xB8 }.Concat (BitConverter.GetBytes (target)).Concat (new byte [] { 0xFF, 0xE0 }).ToArray ();
                break;
            case Architecture.Arm64:
                // ldr x16, #8; br x16; .quad target
                machine = 183;
                code = new byte [] { 0x50, 0x00, 0x00, 0x58, 0x00, 0x02, 0x1F, 0xD6 }.Concat (BitConverter.GetBytes (target)).ToArray ();
                break;
            default:
                return IntPtr.Zero;
            }
            var path = Path.Combine (Path.GetTempPath (), "libSystem-" + Environment.ProcessId + "-" + Guid.NewGuid ().ToString ("N") + ".so");
            try {
                File.WriteAllBytes (path, SharedObject (machine, "sysctlbyname", code));
                return NativeLibrary.Load (path);
            } catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is DllNotFoundException || e is BadImageFormatException) {
                Console.Error.WriteLine ("libSystem stand-in could not load: " + e.Message);
                return IntPtr.Zero;
            } finally {
                try {
                    File.Delete (path);
                } catch (IOException) {
                } catch (UnauthorizedAccessException) {
                }
            }
        }

        /// <summary>
        /// A minimal ELF64 shared object exporting one function: a read/execute segment with the hash
        /// table, symbols, names and code, and a read/write segment with the dynamic section.
        /// </summary>
        static byte [] SharedObject (ushort machine, string symbol, byte [] code)
        {
            const int headerSize = 64, programHeaderSize = 56, programHeaderCount = 4, symbolSize = 24, dynamicEntrySize = 16;
            const long dataAddress = 0x10000; // the read/write segment maps 64 KiB above, so no page is shared with the code
            var names = Encoding.ASCII.GetBytes ("\0" + symbol + "\0");
            int hashOffset = headerSize + programHeaderSize * programHeaderCount;
            int symbolsOffset = Align (hashOffset + 5 * 4, 8);
            int namesOffset = symbolsOffset + 2 * symbolSize;
            int codeOffset = Align (namesOffset + names.Length, 16);
            int textEnd = codeOffset + code.Length;
            int dynamicOffset = Align (textEnd, 16);
            int dynamicSize = 6 * dynamicEntrySize;

            var stream = new MemoryStream ();
            var writer = new BinaryWriter (stream);
            // ELF header: 64-bit, little-endian, shared object.
            writer.Write (new byte [] { 0x7F, (byte) 'E', (byte) 'L', (byte) 'F', 2, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
            writer.Write ((ushort) 3);
            writer.Write (machine);
            writer.Write (1u);
            writer.Write (0ul);
            writer.Write ((ulong) headerSize);
            writer.Write (0ul);
            writer.Write (0u);
            writer.Write ((ushort) headerSize);
            writer.Write ((ushort) programHeaderSize);
            writer.Write ((ushort) programHeaderCount);
            writer.Write ((ushort) 64);
            writer.Write ((ushort) 0);
            writer.Write ((ushort) 0);
            // Program headers: code (PT_LOAD r-x), data (PT_LOAD rw-), PT_DYNAMIC, PT_GNU_STACK (no executable stack).
            ProgramHeader (writer, 1, 5, 0, 0, textEnd, 0x10000);
            ProgramHeader (writer, 1, 6, dynamicOffset, dataAddress + dynamicOffset, dynamicSize, 0x10000);
            ProgramHeader (writer, 2, 6, dynamicOffset, dataAddress + dynamicOffset, dynamicSize, 8);
            ProgramHeader (writer, 0x6474E551, 6, 0, 0, 0, 16);
            // DT_HASH: one bucket holding symbol 1.
            foreach (var word in new uint [] { 1, 2, 1, 0, 0 })
                writer.Write (word);
            Pad (writer, symbolsOffset);
            writer.Write (new byte [symbolSize]);
            writer.Write (1u);
            writer.Write ((byte) 0x12); // global function
            writer.Write ((byte) 0);
            writer.Write ((ushort) 1); // defined (any section but SHN_UNDEF)
            writer.Write ((ulong) codeOffset);
            writer.Write ((ulong) code.Length);
            writer.Write (names);
            Pad (writer, codeOffset);
            writer.Write (code);
            Pad (writer, dynamicOffset);
            foreach (var (tag, value) in new (long, long) [] { (4, hashOffset), (5, namesOffset), (6, symbolsOffset), (10, names.Length), (11, symbolSize), (0, 0) }) {
                writer.Write (tag);
                writer.Write (value);
            }
            writer.Flush ();
            return stream.ToArray ();
        }

        static void ProgramHeader (BinaryWriter writer, uint type, uint flags, long offset, long address, long size, long alignment)
        {
            writer.Write (type);
            writer.Write (flags);
            writer.Write (offset);
            writer.Write (address);
            writer.Write (address);
            writer.Write (size);
            writer.Write (size);
            writer.Write (alignment);
        }

        static void Pad (BinaryWriter writer, int offset)
        {
            while (writer.BaseStream.Position < offset)
                writer.Write ((byte) 0);
        }

        static int Align (int value, int alignment) => (value + alignment - 1) / alignment * alignment;
    }
}
