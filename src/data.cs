/*
 * Static state shared by the wizard pages and the window template: the TV configuration object,
 * the chosen format, the page history stack and the last window position. Pages read and write
 * these fields directly, and nothing here is synchronized or reset by the class itself.
 */
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using IGFXTVCXLib;


namespace TVWizard2ft
{
    public class data
    {
        /// <summary>
        /// SelFmt holds the chosen format as a bitmask value; HDTVPage sets it from the selected
        /// item's hexadecimal Tag.
        /// </summary>
        public static uint ConType = 0, SelFmt = 0, TvType;
        public static IGFXTVCXLib.TvConfigClass TvObj;
        public static bool automatic = false;
        public static int defSz = 0, defPX = 0, defPY = 0;
        public static int PX = 0, PY = 0, CSz = 0;
        public static bool TvSet = false, backing = false, formatByCountry = false;
        public static Hashtable CountryFmt;
        public static Hashtable FmtCode;
        public static string title;
        public static string culture;
        public static string[] cntries;
        public static uint Digital;
        /// <summary>
        /// Indexed by (int)WizardPage; a slot must already exist in the list before a page can be
        /// stored there.
        /// </summary>
        public static List<Window> wizardPages;
        /// <summary>
        /// History of page indices, with top pointing at the current page. It holds at most 20
        /// entries, and a push past that throws.
        /// </summary>
        public static uint[] PageOrder = new uint[20];
        public static int top;
        public static timer td;
        public static bool demoMode = false;
        public static double WindowLeft;
        public static double WindowTop;
        public static bool Forced = false;
        public static UtilFunctions CommonUtils;
        /// <summary>
        /// Index in the HDTV format list, saved when Next is pressed and reselected when the page
        /// is rebuilt with backing set.
        /// </summary>
        public static int currentFormat;
        /// <summary>
        /// Each entry is a single bit, so a format can be tested against a combined mask with a
        /// bitwise AND.
        /// </summary>
        public static uint[] HDTVFormats = {
                                                 0x01u/*NATIVE*/,0x200u/*480p60*/, 0x800u/*480p59*/, 
                                                 0x400u/*480i60*/, 0x1000u/*480i59*/, 0x40000u/*576p50*/, 
                                                 0x80000u/*576p50*/, 0x100000u/*576i50*/, 0x1000000u/*720p60*/,
                                                 0x4000000u/*720p59*/, 0x2000000u/*720p50*/,
                                                 0x10000000u/*1080i60*/, 0x40000000u/*1080i59*/, 0x20000000u/*1080i50*/, 
                                                 0x8000000u/*1080p60*/
                                             };
        public static uint[] SDTVFormats =	{
                                                0x1u/*Native*/,0x4000u/*480p60*/, 0x8000u/*480p59*/, 
                                                0x10000u/*480i60*/, 0x20000u/*480i59*/, 0x40000000u/*576p50*/, 
                                                0x80000000u/*576p50*/, 0x200000u/*576i50*/
                                            };


        public static ArrayList HDTVStrings;
        public static ArrayList SDTVStrings;




        public static string country;
        // Flow direction to be used throughout the page hierarchy.
        public static FlowDirection fd;

        public static bool DigitalSelected;
        /// <summary>
        /// Index of the page now shown; it is updated after each forward move and by NavigateBack.
        /// </summary>
        public static int currentP;
    }
}
