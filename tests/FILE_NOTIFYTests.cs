/*
 * Tests run FILE_NOTIFY as the runtime would. Block sets Execute and puts a directory path in
 * Option, and Cycle runs one __Process and returns Done, the reported name, Reason and Size. They
 * check change reports cycle by cycle and the error for an empty Option.
 */
using System.IO;
using System.Iec61131Lib;
using System.Runtime.InteropServices;
using RenbeTo;
using Xunit;

public unsafe class FILE_NOTIFYTests
{
    static FILE_NOTIFY Block(string dir)
    {
        var fb = new FILE_NOTIFY { Execute = true, Name = (IecString80*)NativeMemory.AllocZeroed(8) };
        fb.Name->ctor();
        IecStringEx.Copy((byte*)Marshal.StringToCoTaskMemUTF8(dir), ref fb.Option.s);
        return fb;
    }

    static (bool, string, uint, uint) Cycle(FILE_NOTIFY fb)
    {
        fb.__Process();
        return (fb.Done, Marshal.PtrToStringUTF8((nint)fb.Name->s.GetIecString()), fb.Reason, fb.Size);
    }

    [Fact]
    public void ReportsEachChangeOnce()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        string a = Path.Combine(dir, "a"), b = Path.Combine(dir, "b");
        File.WriteAllText(a, "1");
        var fb = Block(dir);
        // A file present before the first cycle is not reported.
        Assert.False(Cycle(fb).Item1);
        File.WriteAllText(b, "123");
        Assert.Equal((true, "b", 1u, 3u), Cycle(fb));
        var (done, name, _, _) = Cycle(fb);
        // A cycle with no change clears Done but leaves the last name in the buffer.
        Assert.Equal((false, "b"), (done, name));
        File.AppendAllText(b, "45");
        Assert.Equal((true, "b", 2u, 5u), Cycle(fb));
        File.Delete(a);
        // Deletion reports Reason 4 with Size 0; creation gave 1 and appending 2.
        Assert.Equal((true, "a", 4u, 0u), Cycle(fb));
    }

    [Fact]
    public void EmptyOptionIsAnError()
    {
        var fb = Block("");
        Assert.False(Cycle(fb).Item1);
        Assert.Equal((true, (ushort)1), (fb.Error, fb.ErrorID));
        fb.Execute = false;
        fb.__Process();
        Assert.False(fb.Error);
    }
}
