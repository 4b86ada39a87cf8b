/*
 * Watches the directory named by Option and, on each cycle while Execute is TRUE, reports at most
 * one file that was added, changed or deleted since the last snapshot. FILE_NOTIFY copies its
 * inputs and the Name in/out string into the FileNotify object, runs Process, and copies the
 * results back. FileNotify keeps a snapshot of each file's name, length and last-write time. It
 * updates only the reported entry, so any remaining differences come out on later cycles. The
 * first enabled cycle only takes the snapshot. Clearing Execute, or naming a directory that does
 * not exist, discards the snapshot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Iec61131Lib;
using Eclr;
/******************************************************************/
/* This file has been generated for the function block FILE_NOTIFY*/
/******************************************************************/

namespace RenbeTo
{
    [FUNCTION_BLOCK]
    public class FILE_NOTIFY
    {
        #region Inputs

        [VAR_INPUT("BOOL")]
        public System.Boolean Execute;

        [VAR_INPUT("STRING")]
        public IecString80 Option;

        #endregion

        #region In/Out

        [VAR_IN_OUT("STRING")]
        public unsafe IecString80* Name;

        #endregion

        #region Outputs

        [VAR_OUTPUT("UDINT")]
        public UInt32 Size;

        [VAR_OUTPUT("DWORD")]
        public UInt32 Reason;

        [VAR_OUTPUT("BOOL")]
        public System.Boolean Error;

        [VAR_OUTPUT("UINT")]
        public UInt16 ErrorID;

        [VAR_OUTPUT("BOOL")]
        public System.Boolean Done;
        #endregion

        #region Local instances

        private FileNotify CFileNotify;
        #endregion

        public FILE_NOTIFY()
        {
            // create a new instance of the .Net part
            CFileNotify = new FileNotify();
            // initialize variables/methods/property
            Option.ctor();
            // to secure outputs
            CFileNotify.dn = false;
            CFileNotify.er = false;
        }

        public void __Init() { }
        public unsafe void __Process()
        {
            CFileNotify.ex = Execute;
            CFileNotify.pOp = Option.s.GetIecString();
            CFileNotify.pNm = (*Name).s.GetIecString();
            CFileNotify.Process();
            // pNMod still points at the caller's own string when nothing was reported, so Name is
            // then written back unchanged.
            IecStringEx.Copy(CFileNotify.pNMod, ref (*Name).s);
            Size = CFileNotify.sz;
            Reason = CFileNotify.rs;
            ErrorID = CFileNotify.eId;
            Error = CFileNotify.er;
            Done = CFileNotify.dn;
        }
    }

    
    /// <summary>
    /// While ex is TRUE, Process reports one change a cycle in the directory pOp: name in pNMod,
    /// sz, rs 1 new, 2 changed, 4 deleted, and dn; eId 1 when there is no such directory.
    /// </summary>
    [NativeAttribute]
    public class FileNotify
    {
        #region VarPublic
        unsafe public void* pOp;
        unsafe public byte* pNm;
        unsafe public byte* pNMod;
        public uint sz;
        public uint rs;
        public ushort eId;
        public Boolean ex;
        public Boolean er;
        public Boolean dn;
        #endregion

        /// <summary>
        /// Maps each file name to its (length, last-write UTC) pair. It is null until the first
        /// enabled cycle and after any disabled or failed one.
        /// </summary>
        private Dictionary<string, (long, DateTime)> known;
        private IntPtr nm;

        /*--------------------------------------------------------------------------*/
        // Constructor
        public FileNotify()
        {
        }

        /*--------------------------------------------------------------------------*/
        // Destructor
        ~FileNotify()
        {
            // nm holds the last reported name. Process frees and replaces it, so only the newest
            // allocation is still live here.
            Marshal.FreeCoTaskMem(nm);
        }

        /*--------------------------------------------------------------------------*/
        // Public method
        // Implementation
        public unsafe void Process()
        {
            // Defaults the output name to the input name. When no change is found, rs and sz keep
            // their previous values and dn stays false.
            pNMod = pNm;
            dn = false;
            string dir = Marshal.PtrToStringUTF8((IntPtr)pOp);
            er = ex && !Directory.Exists(dir);
            eId = (ushort)(er ? 1 : 0);
            if (!ex || er)
            {
                // Dropping the snapshot means the next enabled cycle only re-reads the directory
                // and reports nothing.
                known = null;
                return;
            }
            var now = new DirectoryInfo(dir).GetFiles().ToDictionary(f => f.Name, f => (f.Length, f.LastWriteTimeUtc));
            if (known == null)
            {
                known = now;
                return;
            }
            // New or changed files are found before deleted ones. Among each kind, the first match
            // in dictionary enumeration order wins.
            string k = now.Keys.FirstOrDefault(n => !known.TryGetValue(n, out var v) || v != now[n])
                ?? known.Keys.FirstOrDefault(n => !now.ContainsKey(n));
            if (k == null) return;
            // Example: k present in both snapshots gives 2, present only now gives 1, present only
            // in known gives 4. For 4, f is default, so sz becomes 0.
            rs = now.TryGetValue(k, out var f) ? known.ContainsKey(k) ? 2u : 1u : 4u;
            sz = (uint)f.Item1;
            // Only this entry is updated, so other differences remain for the following cycles.
            if (rs == 4) known.Remove(k); else known[k] = f;
            Marshal.FreeCoTaskMem(nm);
            // The UTF-8 copy lives in nm until the next report or finalization, keeping pNMod
            // valid for the copy back.
            pNMod = (byte*)(nm = Marshal.StringToCoTaskMemUTF8(k));
            dn = true;
        }
    }
}
