// Stand-in for the PLC runtime's libraries: only what FILE_NOTIFY uses.
using System;
using System.Runtime.InteropServices;

namespace Eclr
{
    public class FUNCTION_BLOCK : Attribute { }
    public class NativeAttribute : Attribute { }
    public class VAR_INPUT : Attribute { public VAR_INPUT(string type) { } }
    public class VAR_IN_OUT : Attribute { public VAR_IN_OUT(string type) { } }
    public class VAR_OUTPUT : Attribute { public VAR_OUTPUT(string type) { } }
}

namespace System.Iec61131Lib
{
    // STRING of up to 80 characters, NUL-terminated, in memory that does not move
    public unsafe struct IecString80
    {
        public IecStringData s;
        public void ctor() { s.p = (byte*)NativeMemory.AllocZeroed(81); }
    }

    public unsafe struct IecStringData
    {
        public byte* p;
        public byte* GetIecString() { return p; }
    }

    public static unsafe class IecStringEx
    {
        public static void Copy(byte* source, ref IecStringData target)
        {
            int i = 0;
            for (; i < 80 && source[i] != 0; i++) target.p[i] = source[i];
            target.p[i] = 0;
        }
    }
}
