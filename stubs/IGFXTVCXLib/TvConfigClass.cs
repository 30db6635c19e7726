/*
 * STAND-IN, not the real library. The graphics driver's TV-out COM object (igfxtvcx) drives a
 * device that is not on these machines, so this class takes its place: it simulates one TV, with
 * only the members that the wizard calls, and keeps what the wizard sets in fields. What is plugged
 * in is read at each call from the DWORD values of HKEY_CURRENT_USER\Software\TvConfigStandIn, so
 * a change made while the wizard runs is seen at the next read. A missing key or value gives a TV
 * the wizard can set up: an analog TV found on composite, a digital link, every format available,
 * not dual-active, and a chipset that meets the wizard's minimum.
 */
using System;
using Microsoft.Win32;

namespace IGFXTVCXLib
{
    public class TvConfigClass
    {
        const uint AutoConnectorSelection = 0x40;
        const uint AnalogControl = 1;
        const uint DigitalControl = 4;
        const string SettingsKey = @"HKEY_CURRENT_USER\Software\TvConfigStandIn";

        /// <summary>
        /// The output in use, as SetTvControlTo last set it: 1 analog, 4 digital.
        /// </summary>
        uint control = AnalogControl;
        uint connectorSetting;
        uint currentFormat = 0x1;
        const uint NativeMode = 0x2000000;
        uint sizeX = 80, posX = 50, posY = 50;

        /// <summary>
        /// Connector setting, format, position X, position Y and size, as kept by SaveCurrentConfig
        /// and by Save.
        /// </summary>
        uint[] oldConfig, savedSettings;

        public TvConfigClass()
        {
            connectorSetting = Setting("Connector", AutoConnectorSelection);
            oldConfig = Snapshot();
            savedSettings = Snapshot();
        }

        /// <summary>
        /// 1 while a TV is on the active connector, else 0.
        /// </summary>
        public uint TvType { get { return ActiveTVConnector != 0 ? AnalogControl : 0; } }
        /// <summary>
        /// The connector on which a TV is found while the selection is automatic, else the
        /// connector set.
        /// </summary>
        public uint ActiveTVConnector
        {
            get
            {
                return connectorSetting == AutoConnectorSelection ? ConnectedTVOut : connectorSetting;
            }
        }
        public uint ConnectedTVOut { get { return Setting("Connected", 4); } }
        public uint IsDigitalTVConnected { get { return Setting("Digital", 1); } }
        public uint IsTVDualActive { get { return Setting("DualActive", 0); } }
        public uint IsChipsetAboveBW { get { return Setting("Chipset", 1); } }
        public uint AvailableFormats { get { return 0xFFFFFFFF; } }
        public uint CurrentTvFormat { get { return currentFormat; } }
        public uint NativeResolution { get { return NativeMode; } }
        /// <summary>
        /// The native resolution on the digital output, NTSC M on the analog one.
        /// </summary>
        public uint GetDefaultFormat { get { return control == DigitalControl ? NativeMode : 0x1; } }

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
        /// What is plugged in is read at each call, so opening and closing the device change
        /// nothing.
        /// </summary>
        public void Init() { }
        public void Exit() { }

        public void SaveCurrentConfig() { oldConfig = Snapshot(); }
        public void RestoreOldConfig() { Apply(oldConfig); }
        public void Save() { savedSettings = Snapshot(); }
        public void ApplySavedSettings() { Apply(savedSettings); }

        /// <summary>
        /// 0x40 selects the connector automatically: ActiveTVConnector is then the connected
        /// output.
        /// </summary>
        public void SetTvConnector(uint connector)
        {
            connectorSetting = connector;
        }

        /// <summary>
        /// Switches to the analog (1) or digital (4) output, which GetDefaultFormat reads.
        /// </summary>
        public void SetTvControlTo(uint control)
        {
            this.control = control;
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
            return new uint[] { connectorSetting, currentFormat, posX, posY, sizeX };
        }

        void Apply(uint[] config)
        {
            connectorSetting = config[0];
            currentFormat = config[1];
            posX = config[2];
            posY = config[3];
            sizeX = config[4];
        }

        /// <summary>
        /// A DWORD value of the settings key, or byDefault where the key or the value is missing.
        /// </summary>
        static uint Setting(string name, uint byDefault)
        {
            object value = Registry.GetValue(SettingsKey, name, null);
            return value == null ? byDefault : (uint)(int)value;
        }
    }
}
