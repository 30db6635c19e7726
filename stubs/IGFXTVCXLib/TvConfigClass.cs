/*
 * STAND-IN, not the real library. The graphics driver's TV-out COM object (igfxtvcx) drives a
 * device that is not on these machines, so this class takes its place: it simulates one TV in
 * fields, with only the members that the wizard calls. It starts as a TV the wizard can set up: an
 * analog TV on a connected composite output, a digital link, every format available, not
 * dual-active, and a chipset that meets the wizard's minimum.
 */
using System;

namespace IGFXTVCXLib
{
    public class TvConfigClass
    {
        const uint AutoConnectorSelection = 0x40;
        const uint AnalogControl = 1;
        const uint DigitalControl = 4;

        uint tvType = AnalogControl;
        uint activeConnector = 4;
        uint connectedOutput = 4;
        uint currentFormat = 0x1;
        const uint NativeMode = 0x2000000;
        uint sizeX = 80, posX = 50, posY = 50;

        /// <summary>
        /// Connector, format, position X, position Y and size, as kept by SaveCurrentConfig and
        /// by Save.
        /// </summary>
        uint[] oldConfig, savedSettings;

        public TvConfigClass()
        {
            oldConfig = Snapshot();
            savedSettings = Snapshot();
        }

        public uint TvType { get { return tvType; } }
        public uint ActiveTVConnector { get { return activeConnector; } }
        public uint ConnectedTVOut { get { return connectedOutput; } }
        public uint IsDigitalTVConnected { get { return 1; } }
        public uint IsTVDualActive { get { return 0; } }
        public uint IsChipsetAboveBW { get { return 1; } }
        public uint AvailableFormats { get { return 0xFFFFFFFF; } }
        public uint CurrentTvFormat { get { return currentFormat; } }
        public uint NativeResolution { get { return NativeMode; } }
        /// <summary>
        /// The native resolution on the digital output, NTSC M on the analog one.
        /// </summary>
        public uint GetDefaultFormat { get { return tvType == DigitalControl ? NativeMode : 0x1; } }

        public uint SizeX { get { return sizeX; } }
        public uint SizeMin { get { return 0; } }
        public uint SizeMax { get { return 100; } }
        public uint SizeStep { get { return 10; } }
        public uint SizeDefault { get { return 80; } }
        public uint PosX { get { return posX; } }
        public uint PosXMin { get { return 0; } }
        public uint PosXMax { get { return 100; } }
        public uint PosXStep { get { return 5; } }
        public uint PosXDefault { get { return 50; } }
        public uint PosY { get { return posY; } }
        public uint PosYMin { get { return 0; } }
        public uint PosYMax { get { return 100; } }
        public uint PosYStep { get { return 5; } }
        public uint PosYDefault { get { return 50; } }

        /// <summary>
        /// The simulated TV needs no detection, so opening and closing the device change nothing.
        /// </summary>
        public void Init() { }
        public void Exit() { }

        public void SaveCurrentConfig() { oldConfig = Snapshot(); }
        public void RestoreOldConfig() { Apply(oldConfig); }
        public void Save() { savedSettings = Snapshot(); }
        public void ApplySavedSettings() { Apply(savedSettings); }

        /// <summary>
        /// 0x40 selects the connector automatically, which is the connected output.
        /// </summary>
        public void SetTvConnector(uint connector)
        {
            activeConnector = connector == AutoConnectorSelection ? connectedOutput : connector;
        }

        /// <summary>
        /// Switches to the analog (1) or digital (4) output; TvType reports the output in use.
        /// </summary>
        public void SetTvControlTo(uint control)
        {
            tvType = control;
        }

        public void SetFormatParams(uint width, uint height, uint format)
        {
            currentFormat = format;
        }

        /// <summary>
        /// Position and size are kept inside their limits. The simulated TV has one size for both
        /// directions, so sizeY and the resize flag change nothing more.
        /// </summary>
        public void SetControlParams(uint x, uint y, uint sizeH, uint sizeV, uint resized)
        {
            posX = Math.Min(Math.Max(x, PosXMin), PosXMax);
            posY = Math.Min(Math.Max(y, PosYMin), PosYMax);
            sizeX = Math.Min(Math.Max(sizeH, SizeMin), SizeMax);
        }

        uint[] Snapshot()
        {
            return new uint[] { activeConnector, currentFormat, posX, posY, sizeX };
        }

        void Apply(uint[] config)
        {
            activeConnector = config[0];
            currentFormat = config[1];
            posX = config[2];
            posY = config[3];
            sizeX = config[4];
        }
    }
}
