/*
 * Declares a COM interface bound by a fixed GUID through IUnknown. Its methods query license
 * status for MPEG2, MPEG4 and AAC, return a system path and show an unlock dialog.
 */
using System;
using System.Runtime.InteropServices;

namespace StreamCatcher.Main
{
    [Guid("7AEE1599-D423-4A0E-A8AE-A9D0275253F5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFendeVikLicenseValidCheck
    {
        void GetLicenseValidMPEG2(int testvalue, out int testresult);
        string Get_SystemPath();

        void GetAllLicensesInvalidMPEG2(out bool AllValid);
        void GetLicenseValidMPEG4(int testvalue, out int testresult);
        void GetLicenseValidAAC(int testvalue, out int testresult);

        void ShowUnlockDialog();
    }
}
