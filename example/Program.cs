// Plays the PLC runtime's part: creates FILE_NOTIFY, calls __Init once and __Process every 100 ms.
using System;
using System.Iec61131Lib;
using System.Runtime.InteropServices;
using System.Threading;
using RenbeTo;

unsafe
{
    var fb = new FILE_NOTIFY();
    IecString80 name = default;
    // Allocates the zeroed 81-byte buffer that the block writes each reported file name into.
    name.ctor();
    fb.Name = &name;
    // Option gets the first argument, copied up to 80 bytes; with no argument it is empty, which
    // the block reports as an error.
    IecStringEx.Copy((byte*)Marshal.StringToCoTaskMemUTF8(args.Length > 0 ? args[0] : ""), ref fb.Option.s);
    fb.Execute = true;
    fb.__Init();
    while (true)
    {
        fb.__Process();
        if (fb.Done) Console.WriteLine($"{Marshal.PtrToStringUTF8((IntPtr)name.s.GetIecString())} Reason={fb.Reason} Size={fb.Size}");
        if (fb.Error)
        {
            Console.WriteLine($"Error {fb.ErrorID}");
            return;
        }
        Thread.Sleep(100);
    }
}
