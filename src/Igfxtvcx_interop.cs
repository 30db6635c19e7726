/*
 * Declares two sets of bit flags for TV output. TVDACS holds DAC output modes, and TVFORMATS holds
 * analog TV standards and HDTV timings. Each member is a distinct power of two, so values combine
 * with bitwise OR into a mask and are tested with AND.
 */
namespace TVWizard2ft
{
    internal enum TVDACS : uint
    {
        IGFX_FLAG_DACMODERGB = 0x1,
        IGFX_FLAG_DACMODEYC = 0x2,
        IGFX_FLAG_DACMODECOMPOSITE = 0x4,
        IGFX_FLAG_DACMODEHDTV = 0x8,
        IGFX_FLAG_DACMODEHDRGB = 0x10,
        IGFX_FLAG_DACMODECOMPONENT = 0x20,
        /// <summary>
        /// This flag shares the mask with the DAC modes, but it names a selection behavior rather
        /// than an output mode.
        /// </summary>
        IGFX_FLAG_AUTO_CONNECTOR_SELECTION = 0x40
    }

    internal enum TVFORMATS : uint
    {
        IGFX_TV_STANDARD_NTSC_M = 0x1,
        IGFX_TV_STANDARD_NTSC_M_J = 0x2,
        IGFX_TV_STANDARD_PAL_B = 0x4,
        IGFX_TV_STANDARD_PAL_D = 0x8,
        IGFX_TV_STANDARD_PAL_H = 0x10,
        IGFX_TV_STANDARD_PAL_I = 0x20,
        IGFX_TV_STANDARD_PAL_M = 0x40,
        IGFX_TV_STANDARD_PAL_N = 0x80,
        IGFX_TV_STANDARD_SECAM_B = 0x100,
        IGFX_TV_STANDARD_SECAM_D = 0x200,
        IGFX_TV_STANDARD_SECAM_G = 0x400,
        IGFX_TV_STANDARD_SECAM_H = 0x800,
        IGFX_TV_STANDARD_SECAM_K = 0x1000,
        IGFX_TV_STANDARD_SECAM_K1 = 0x2000,
        IGFX_TV_STANDARD_SECAM_L = 0x4000,
        IGFX_TV_STANDARD_WIN_VGA = 0x8000,
        IGFX_TV_STANDARD_NTSC_433 = 0x10000,
        IGFX_TV_STANDARD_PAL_G = 0x20000,
        IGFX_TV_STANDARD_PAL_60 = 0x40000,
        IGFX_TV_STANDARD_SECAM_L1 = 0x80000,
        IGFX_HDTV_SMPTE_170M_480i59 = 0x100000,
        IGFX_HDTV_SMPTE_293M_480p60 = 0x200000,
        IGFX_HDTV_SMPTE_293M_480p59 = 0x400000,
        IGFX_HDTV_ITURBT601_576i50 = 0x800000,
        IGFX_HDTV_ITURBT601_576p50 = 0x1000000,
        IGFX_HDTV_SMPTE_296M_720p50 = 0x2000000,
        IGFX_HDTV_SMPTE_296M_720p59 = 0x4000000,
        IGFX_HDTV_SMPTE_296M_720p60 = 0x8000000,
        IGFX_HDTV_SMPTE_274M_1080i50 = 0x10000000,
        IGFX_HDTV_SMPTE_274M_1080i59 = 0x20000000,
        IGFX_HDTV_SMPTE_274M_1080i60 = 0x40000000,
        /// <summary>
        /// This value takes the top bit, which fits only because the enum is backed by uint; an
        /// int-backed enum could not hold 0x80000000.
        /// </summary>
        IGFX_HDTV_SMPTE_274M_1080p60 = 0x80000000,
    }
}
