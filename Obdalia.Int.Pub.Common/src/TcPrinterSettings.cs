using System;
using System.Runtime.InteropServices;
namespace Obdalia.Int.Pub.Common
{

    #region Enums and Structures
    /// <summary>
    /// Wraps the winspool calls that read a printer's PRINTER_INFO_2 and DEVMODE, change the paper
    /// fields and write them back at level 2. The handle and the unmanaged buffers are instance
    /// fields shared by both methods, so one instance should not run two changes at once.
    /// </summary>
    public class TcPrinterSettings
    {
        /// <summary>
        /// These values are DEVMODE dmFields bits and DocumentProperties mode flags. Some share a
        /// number, such as DM_OUT_BUFFER and DM_PAPERSIZE (2), or DM_IN_BUFFER and DM_PAPERWIDTH
        /// (8), so each must only be used where its own meaning applies.
        /// </summary>
        private const int DM_DUPLEX = 4096;
        private const int DM_IN_BUFFER = 8;
        private const int DM_OUT_BUFFER = 2;
        private const int DM_PAPERUSER = 256;
        private const int DM_PAPERSIZE = 2;
        private const int DM_PAPERLENGTH = 4;
        private const int DM_PAPERWIDTH = 8;
        /// <summary>
        /// The full access right is built below as 0xF0000 | 4 | 8 = 0xF000C. OpenPrinter needs
        /// administer rights here for SetPrinter to succeed.
        /// </summary>
        private const int PRINTER_ACCESS_ADMINISTER = 4;
        private const int PRINTER_ACCESS_USE = 8;
        private const int STANDARD_RIGHTS_REQUIRED = 0xF0000;
        private const int PRINTER_ALL_ACCESS = STANDARD_RIGHTS_REQUIRED | PRINTER_ACCESS_ADMINISTER | PRINTER_ACCESS_USE;

        //Retrieve a handle to the specified printer's DC.
        private IntPtr hPrinter;
        //Set printer handle rights
        private PRINTER_DEFAULTS PrinterValues;
        //Retrieve information about this printer.
        private PRINTER_INFO_2 pinfo;
        //Sets or gets the properties for the specific printer
        private DEVMODE dm;
        //Point to Device settings
        private IntPtr ptrDM;
        //Point to printer info
        private IntPtr ptrPrinterInfo;
        //Size of Device Mode
        private int sizeOfDevMode;
        /// <summary>
        /// Holds the Win32 error code of the last failed call. It is kept alongside the
        /// Win32Exception that carries the same code.
        /// </summary>
        private int lastError;
        //Determine the size of the DEVMODE structure
        private int nBytesNeeded;
        /// <summary>
        /// Stores the result of the last Open, Get or Set call as a number, where 0 means the call
        /// failed. It is declared long because every one of those calls writes to it.
        /// </summary>
        private long nRet;
        //Total Size
        private int intError;
        //Stores Actual Bytes of Data Returned
        private int nJunk;
        //Global DEVMODE Struct
        private IntPtr yDevModeData;
        //Length of a device name stored in a DEVMODE structure
        private const short CCDEVICENAME = 32;
        //Length of form name stored in a DEVMODE structure
        private const short CCFORMNAME = 32;

        /// <summary>
        /// This import is never called. The failure paths read Marshal.GetLastWin32Error, which
        /// depends on SetLastError = true in the winspool imports below.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetLastError", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        static extern int GetLastError();

        /****************************************************************************************
         * Windows APIs to set printer specifications Used 
         * For this Project.  For API details alter, review Microsoft
         * Platform SDK see http://msdn.microsoft.com/library/default.asp?url=/downloads/list/winpssdk.asp
         * which is fundamentally different from the .NET Framework 
         * SDK which is based on class names such as PrintDocument, 
         * PrintPage, PrintForm, etc.
         * **************************************************************************************/
        //Closes printer handle
        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool ClosePrinter(IntPtr hPrinter);
        //Retrieves information about printer documents and configures properties
        [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesA", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, [MarshalAs(UnmanagedType.LPStr)] string pDeviceNameg, IntPtr pDevModeOutput, ref IntPtr pDevModeInput, int fMode);
        //Retrieve Printer information.
        [DllImport("winspool.Drv", EntryPoint = "GetPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool GetPrinter(IntPtr hPrinter, Int32 dwLevel, IntPtr pPrinter, Int32 dwBuf, out Int32 dwNeeded);
        //Retrieve a printer handle
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, ref PRINTER_DEFAULTS pd);
        //Sets the printer information for a particular printer.
        [DllImport("winspool.drv", EntryPoint = "SetPrinter", SetLastError = true, CharSet = CharSet.Ansi)]
        private static extern bool SetPrinter(IntPtr hPrinter, int Level, IntPtr pPrinter, int Command);

        /*
         * Structure for retrieving printer document settings
         */
        public struct DEVMODE
        {
            //dmDeviceName specifies the friendly name of the printer
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCDEVICENAME)]
            public string dmDeviceName;
            //dmSpecVersion specifies the version number of the initialization data specification upon which the structure is based.
            public short dmSpecVersion;
            //dmDriverVersion The printer driver version number assigned by the printer driver developer.
            public short dmDriverVersion;
            //dmSize specifies the size, in bytes, of the DEVMODE structure
            public short dmSize;
            //drDriverExtra Contains the size, in bytes, private driver data that immediately follows the DEVMODE structure
            public short dmDriverExtra;
            //dmFields determines whether or not certain members are initialized. If the printer driver sets a bit, the corresponding member is initialized. Otherwise, the driver ignores the member.
            public int dmFields;
            //dmOrientation - private printer driver representation of orientation
            public short dmOrientation;
            //dmPageSize displays the Paper Size Selected eg.Letter, in landscape 
            public short dmPaperSize;
            //dmPaperLength - private printer driver representation of paper length
            public short dmPaperLength;
            //dmPaperWidth private printer driver representation of paper width
            public short dmPaperWidth;
            //dmScale specifies the factor by which the printed output is to be scaled.
            public short dmScale;
            //dmCopies To be sizeable by client.
            public short dmCopies;
            //dmDefaultSource Paper tray eg. Letter, etc
            public short dmDefaultSource;
            //dmPrintQuality nothing yet, can be used with different DPI.
            public short dmPrintQuality;
            //dmColor printer color setting.  
            public short dmColor;
            //dmDuplex can pass option to Duplex print assuming printer doesnt support default.
            public short dmDuplex;
            /// <summary>
            /// The fields from here to dmDisplayFrequency must keep the native DEVMODE order and
            /// sizes. PtrToStructure and StructureToPtr copy the fields by position, so any change
            /// shifts every later field.
            /// </summary>
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            /// <summary>
            /// ByValTStr with no CharSet on the struct marshals as ANSI. That makes CCFORMNAME a
            /// width of 32 bytes, which matches the ANSI entry points imported above.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCFORMNAME)]
            //dmFormName specifies the name of the form to use
            public string dmFormName;
            /// <summary>
            /// This padding field keeps dmBitsPerPel and the fields after it at their native
            /// offsets, so it must stay even though nothing reads it.
            /// </summary>
            public short dmUnusedPadding;
            //dmBitsPerPel specifies the color resolution, in bits per pixel, of the display device (for example: 4 bits for 16 colors, 8 bits for 256 colors, or 16 bits for 65,536 colors).
            public short dmBitsPerPel;
            //dmPelsWidth specifies the width, in pixels, of the visible device surface.
            public int dmPelsWidth;
            //dmPelsHeight specifies the height, in pixels, of the visible device surface.
            public int dmPelsHeight;
            //dmDisplayFlags nothing yet, can be used with different refresh rate to change default.
            public int dmDisplayFlags;
            //dmDisplayFrequency nothing yet, can be used with different refresh rate to change default.
            public int dmDisplayFrequency;
        }

        //Structure that defines the printer access rights
        public struct PRINTER_DEFAULTS
        {
            //pDatatype specifies the default data type for the printer.
            public IntPtr pDatatype;
            //Device information structure that defines default devmode for the printer. 
            public IntPtr pDevMode;
            //DesiredAccess specifies the type of access required for the printer or XCV object. 
            public int DesiredAccess;
        }
        /*
         * Retrieve information about a printer: name, driver, port etc.
         * C# has no concept of a pointer value as C or C++. IntPtr allows
         * you to pass a pointer for unmanaged code. Declare a new PRINTER_INFO_2
         * structure based on retrieved information and a pointer
         * initialized to zero which points to the info.
         */
        private struct PRINTER_INFO_2
        {
            //pServerName points to a null-terminated string that specifies the name of the server that the printer is installed on.
            [MarshalAs(UnmanagedType.LPStr)]
            public string pServerName; // null value
            //pPrinterName points to a null-terminated string that specifies the name of the printer.
            [MarshalAs(UnmanagedType.LPStr)]
            public string pPrinterName;
            //pShareName points to a null-terminated string that specifies the printer name of the printer's printer share. This member is meaningful only if the PRINTER_ATTRIBUTE_SHARED bit is set in the Attributes member.
            [MarshalAs(UnmanagedType.LPStr)]
            public string pShareName;
            //pPortName points to a null-terminated string that specifies the name of the port the printer is attached to.
            [MarshalAs(UnmanagedType.LPStr)]
            public string pPortName;
            //pDriverName points to a null-terminated string that specifies the name of the driver for the printer.
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDriverName;
            //pComment points to a null-terminated string that contains a description of the printer.
            [MarshalAs(UnmanagedType.LPStr)]
            public string pComment;
            //pLocation points to a null-terminated string that specifies the location of the printer.
            [MarshalAs(UnmanagedType.LPStr)]
            public string pLocation;
            //pDevMode A pointer to a DEVMODE structure that defines the default device initialization for the printer
            public IntPtr pDevMode;
            //pSepFile points to a null-terminated string that specifies the name of the separator-page file used with the printer.
            [MarshalAs(UnmanagedType.LPStr)]
            public string pSepFile;
            //pPrintProcessor points to a null-terminated string that specifies the name of the print processor for the printer.
            [MarshalAs(UnmanagedType.LPStr)]
            public string pPrintProcessor;
            //pDatatype points to a null-terminated string that specifies the type of data used by the printer to print a document.
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDatatype;
            //pParameters points to a null-terminated string that specifies the parameters for the print processor.
            [MarshalAs(UnmanagedType.LPStr)]
            public string pParameters;
            //pSecurityDescriptor points to a SECURITY_DESCRIPTOR structure that specifies the security descriptor for the printer.
            public IntPtr pSecurityDescriptor;
            //Attributes specifies the printer attributes (PRINTER_ATTRIBUTES_xxx flags)
            public int Attributes;
            //Priority specifies the priority that the spooler will give to this printer vs. available local printers of the same name when multiple printers are made available to network users.
            public int Priority;
            //DefaultPriority specifies the printer's default priority level.
            public int DefaultPriority;
            //StartTime specifies when to make the printer available, in minutes since midnight, Greenwich Mean Time (GMT)
            public int StartTime;
            //UntilTime specifies when to end making the printer available, in minutes since midnight, Greenwich Mean Time (GMT)
            public int UntilTime;
            //Status specifies the current status of the printer.
            public int Status;
            //cJobs specifies the number of jobs that are queued for printing on the printer (the count includes jobs with JOB_STATUS_PAUSED status).
            public int cJobs;
            //AveragePPM specifies the average number of pages per minute that are printed on the printer.
            public int AveragePPM;
        }
        #endregion



        

        //Sets the printer info/paper size

        /// <summary>
        /// Changes the printer paper size associated with the printer name passed into the function
        /// </summary>
        /// <param name="PrinterName"></param>
        /// <param name="PaperSize">TcPaperSize Enumeration Value</param>
        /// <returns></returns>
        public bool ChangePrinterPaperSize(string PrinterName, Int16 PaperSize, int PageWidth = -1, int PageHeight = -1)
        {
            //Gets current printer settings
            dm = GetPrinterSettings(PrinterName);

            // With a user-defined paper size the width and length flags are set, and the values
            // are divided by 10. For example, PageWidth 2100 is stored as 210. Callers must pass
            // real sizes with this size: the -1 defaults become 0, because integer division rounds
            // toward zero.
            if (PaperSize == DM_PAPERUSER)
            {
                // Casting to short loses the upper bits once PageWidth / 10 goes above 32767.
                dm.dmPaperWidth = (short)(PageWidth / 10);
                dm.dmPaperLength = (short)(PageHeight / 10);
                dm.dmFields |= DM_PAPERWIDTH | DM_PAPERLENGTH;
            }
            else
            {
                //Clear the paper length and paper width flags
                const int dmFields1 = ~DM_PAPERLENGTH;
                // For a standard size the width and length bits are cleared, so the driver does
                // not apply leftover custom dimensions on top of the chosen dmPaperSize.
                const int dmFields2 = ~DM_PAPERWIDTH;

                dm.dmFields = dm.dmFields & dmFields1;
                dm.dmFields = dm.dmFields & dmFields2;
            }

            //Sets custom paper size via dmPaperSize and dmPaperLength and dmPaperWidth
            dm.dmPaperSize = PaperSize;
            

            // The paper size bit is set on every path, so the driver always takes the new
            // dmPaperSize into account.
            dm.dmFields |= DM_PAPERSIZE;

            // Copy the device settings back to unmanaged memory.
            Marshal.StructureToPtr(dm, yDevModeData, true);

            //Set new PrinterInfo
            pinfo.pDevMode = yDevModeData;
            // Sending a null security descriptor makes SetPrinter leave the printer's security
            // unchanged instead of rewriting it from the copied pointer.
            pinfo.pSecurityDescriptor = IntPtr.Zero;

            // ChangePrinterPaperSize relies on GetPrinterSettings having filled hPrinter, pinfo,
            // ptrPrinterInfo and yDevModeData on this instance just before. The finally block
            // frees both buffers, so each change needs a fresh read.
            try
            {
                // The structure is written into the same buffer GetPrinter filled. The fDeleteOld
                // argument is false there, so the strings the spooler owns are not freed as if
                // they were managed allocations.
                Marshal.StructureToPtr(pinfo, ptrPrinterInfo, false);
                // Level 2 with command 0 updates the printer's settings from PRINTER_INFO_2,
                // including the DEVMODE that pDevMode now points to.
                nRet = Convert.ToInt16(SetPrinter(hPrinter, 2, ptrPrinterInfo, 0));

                //Value of 0 returned from SetPrinter()
                //function call indicates failure
                if (nRet == 0)
                {
                    // GetLastWin32Error is read before any other interop call, because such a call
                    // could overwrite the error code.
                    lastError = Marshal.GetLastWin32Error();
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
                
            }
            catch (Exception) { throw; }
            finally
            {
                //Close Printer Handle
                if (hPrinter != IntPtr.Zero) ClosePrinter(hPrinter);
                hPrinter = IntPtr.Zero;
                Marshal.FreeHGlobal(yDevModeData);
                Marshal.FreeHGlobal(ptrPrinterInfo);
                yDevModeData = IntPtr.Zero;
                ptrPrinterInfo = IntPtr.Zero;
            }

            // Reaching this point means SetPrinter returned nonzero, so this always returns true.
            // Failures come back as exceptions.
            return (Convert.ToBoolean(nRet));
        }

        /// <summary>
        /// Opens the printer and reads PRINTER_INFO_2 into pinfo. It then returns the current
        /// DEVMODE copied out of yDevModeData. The handle and both buffers stay allocated for
        /// ChangePrinterPaperSize to use.
        /// </summary>
        private DEVMODE GetPrinterSettings (string PrinterName)
        {
            // A printer name that is null or empty has OpenPrinter open the local print server or
            // fail, and either way no usable DEVMODE comes back.
            DEVMODE retStruct;
            //Initialize Printer Handle Values

            PrinterValues.pDatatype = IntPtr.Zero;
            // A zero data type and devmode make OpenPrinter use the printer's own defaults.
            PrinterValues.pDevMode = IntPtr.Zero;
            //Give all access rights
            PrinterValues.DesiredAccess = PRINTER_ALL_ACCESS;

            // On any exception the buffers allocated so far are freed and the exception is
            // rethrown.
            try
            {
                //Retrieve a printer handle
                nRet = Convert.ToInt32(OpenPrinter(PrinterName, out hPrinter, ref PrinterValues));

                //Value of 0 returned from OpenPrinter()
                //function call indicates failure
                if (nRet == 0)
                {
                    // This is where a missing printer name or a lack of rights shows up.
                    lastError = Marshal.GetLastWin32Error();
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }

                //You must call GetPrinter twice, first to determine 
                //the number of bytes you should pass in for pcbNeeded, and
                //again for the value of nBytesNeeded.
                GetPrinter(hPrinter, 2, IntPtr.Zero, 0, out nBytesNeeded);

                //Parameter wasn't less than or equal to zero
                if (!(nBytesNeeded <= 0))
                //Success! Don't throw printer error, yet
                {
                    //Now, allocate appropriate amount of 
                    //memory to store PRINTER_INFO_2 structure.
                    ptrPrinterInfo = Marshal.AllocHGlobal(nBytesNeeded);

                    //Get a Pointer to hold the info about the Printer
                    nRet = Convert.ToInt32(GetPrinter(hPrinter, 2, ptrPrinterInfo, nBytesNeeded, out nJunk));

                    // The second call fills the buffer, and the strings inside PRINTER_INFO_2
                    // point into this same block. The buffer must therefore live as long as pinfo
                    // is used.
                    if (nRet == 0)
                    {
                        lastError = Marshal.GetLastWin32Error();
                        throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                    }

                    //Store printer info in PRINTER_INFO_2 structure
                    pinfo = (PRINTER_INFO_2)Marshal.PtrToStructure(ptrPrinterInfo, typeof(PRINTER_INFO_2));

                }
                else
                {
                    // A size of zero or less from the sizing call means the printer info could not
                    // be measured. The code reports it as OutOfMemoryException even though nothing
                    // failed to allocate.
                    throw new OutOfMemoryException("Unable to allocate memory");
                }
                //Check to see if DEVMODE is null, If it's null it uses default printer settings.
                //Generally format should be allocated when user performs a print action.
                //To initialize, you call DocumentProperties a second time
                //specifying the size of the DEVMODE buffer in the cbBuf parameter.
                //If the return value is positive, this indicates the number of bytes receieved in
                //the buffer,
                //if the return value is negative this indicates the number of bytes that should
                //have allocated
                if (pinfo.pDevMode == IntPtr.Zero)
                {
                    //Uses ByRef convention. Make sure to declare all as Zero(Oth element).
                    IntPtr localZero = IntPtr.Zero;
                    // With fMode 0 DocumentProperties returns the full DEVMODE size, including the
                    // driver's private extra bytes. Marshal.SizeOf(DEVMODE) would be too small.
                    sizeOfDevMode = DocumentProperties(IntPtr.Zero, hPrinter, PrinterName, localZero, ref localZero, 0);
                    ptrDM = Marshal.AllocHGlobal(sizeOfDevMode);
                    // A negative result means failure. The result is checked together with the
                    // pointer below.
                    Int32 flag = DocumentProperties(IntPtr.Zero, hPrinter, PrinterName, ptrDM, ref localZero, DM_OUT_BUFFER);

                    //IntPrt.ToInt32 = null check
                    if (flag < 0 || ptrDM == IntPtr.Zero)
                    {
                        // When this throws, ptrDM is freed in the catch block.
                        throw new Exception("Cannot get DEVMODE data");
                    }
                    //Successful Call, Set DEVMODE pinfo structure
                    pinfo.pDevMode = ptrDM;
                }

                //Implemented to obtain current Device Settings
                //Startes @null as Reference
                IntPtr localZero2 = IntPtr.Zero;
                // The same sizing step is repeated for the DEVMODE that will actually be edited
                // and written back. The size includes the driver's extra data, and SetPrinter
                // expects that data to follow the DEVMODE.
                intError = DocumentProperties(IntPtr.Zero, hPrinter, PrinterName, IntPtr.Zero, ref localZero2, 0);

                //Allocate memory to hold the bytes
                yDevModeData = Marshal.AllocHGlobal(intError);

                //Call DocumentProperties a 2nd time to get actual bytes
                intError = DocumentProperties(IntPtr.Zero,
                hPrinter,
                PrinterName,
                yDevModeData,
                ref localZero2,
                DM_OUT_BUFFER);

                if (intError < 0)
                {
                    throw new Exception("Cannot get DEVMODE data");
                }

                //Read the current device settings
                retStruct = (DEVMODE)Marshal.PtrToStructure(yDevModeData, typeof(DEVMODE));

                //Errors if operations fail..
                if (nRet == 0 || hPrinter == IntPtr.Zero)
                {
                    // At this point nRet still holds the GetPrinter result, and hPrinter was set
                    // by OpenPrinter. This check therefore does not cover the DocumentProperties
                    // call just above.
                    lastError = Marshal.GetLastWin32Error();
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            catch (Exception)
            {
                //Release allocated memory when operations fail
                if (ptrDM != IntPtr.Zero)
                {
                    // Only the buffers allocated so far are freed, and the fields are reset so a
                    // retry on the same instance does not reuse the freed addresses.
                    Marshal.FreeHGlobal(ptrDM);
                    ptrDM = IntPtr.Zero;
                }
                if (ptrPrinterInfo != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptrPrinterInfo);
                    ptrPrinterInfo = IntPtr.Zero;
                }
                if (yDevModeData != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(yDevModeData);
                    yDevModeData = IntPtr.Zero;
                }
                if (hPrinter != IntPtr.Zero)
                {
                    ClosePrinter(hPrinter);
                    hPrinter = IntPtr.Zero;
                }
                // The plain throw keeps the original stack trace and the Win32 error code.
                throw;
            }
            return retStruct;
        }

    }
}
