using System;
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

        /// <summary>
        /// Name is a pointer to the caller's string, so it is both read and overwritten every
        /// cycle.
        /// </summary>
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
            // Inputs go to the helper before Process and outputs are read after it, so each output
            // reflects this cycle's call.
            CFileNotify.ex = Execute;
            CFileNotify.pOp = Option.s.GetIecString();
            // The pointers passed to the helper are re-read from Option and Name on every cycle,
            // never cached, so they follow the current strings.
            CFileNotify.pNm = (*Name).s.GetIecString();
            CFileNotify.Process();
            // Name is written back from pNMod after Process, so a change the helper makes to the
            // file name reaches the caller's in/out string.
            IecStringEx.Copy(CFileNotify.pNMod, ref (*Name).s);
            Size = CFileNotify.sz;
            Reason = CFileNotify.rs;
            ErrorID = CFileNotify.eId;
            Error = CFileNotify.er;
            Done = CFileNotify.dn;
        }
    }

    
    /// <summary>
    /// Process has no body here, so the fields hold only what the caller stores in them or their
    /// defaults.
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

        /*--------------------------------------------------------------------------*/
        // Constructor
        public FileNotify()
        {
        }

        /*--------------------------------------------------------------------------*/
        // Destructor
        ~FileNotify()
        {

        }

        /*--------------------------------------------------------------------------*/
        // Public method
        // Implementation
        public void Process()
        {

        }
    }
}
