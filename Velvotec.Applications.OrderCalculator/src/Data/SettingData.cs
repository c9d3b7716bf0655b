/*
 * Holds the application's settings as a typed view over one key/value dictionary, which is stored
 * and restored through that dictionary's own Save and Load. Each public property reads its entry
 * under a fixed string key and falls back to a hard-coded default when the key is absent. Each
 * setter writes only to the in-memory dictionary; nothing reaches storage until Save is called.
 * The dictionary is created lazily from the base class's File the first time any property, Save or
 * Load touches it. Apply copies a fixed subset of settings from another instance into this one.
 */
using System;
using System.Collections.Generic;
using Velvotec.Libraries.Data;
using Velvotec.Libraries.IO;
using System.Reflection;
using System.Drawing;

namespace Velvotec.Applications.OrderCalculator.Data
{
    /// <summary>
    /// Derives from StoragbleDataBase, which supplies the File used by Dictionary and receives the
    /// FileName and DefaultFileName overrides below.
    /// </summary>
    public class SettingData : StoragbleDataBase
    {
        /// <summary>
        /// Backing field for Dictionary; it stays null until that property's first read, and
        /// nothing else assigns it.
        /// </summary>
        private StoragebleDictionary<string> _dictionary;
        /// <summary>
        /// Only forwards the assembly to the base constructor; this constructor itself creates no
        /// dictionary.
        /// </summary>
        public SettingData(Assembly anAssembly)
            : base(anAssembly)
        {

        }

        public int Toushigaku
        {
            get 
            {
                // Every setting below follows this pattern. A missing key yields the default
                // without storing it, so a default is persisted only after the setter or Apply has
                // written it. The cast requires the stored value to be of the property's type, so
                // an entry of another type under this key throws on read.
                if (this.Dictionary.ContainsKey("Toushigaku"))
                {
                    return (int)this.Dictionary["Toushigaku"];
                }
                return 100000; 
            }
            set
            {
                // The key string must match the getter's exactly. Renaming a key leaves values
                // saved under the old key unread, and the getter then returns its default.
                this.Dictionary["Toushigaku"] = value;
            }
        }

        public int Tanikabu
        {
            get
            {
                if (this.Dictionary.ContainsKey("Tanikabu"))
                {
                    return (int)this.Dictionary["Tanikabu"];
                }
                return 100;
            }
            set
            {
                this.Dictionary["Tanikabu"] = value;
            }
        }

        /// <summary>
        /// 反転率[%]
        /// </summary>
        public double Hantenritsu
        {
            // Same fallback rule as above, with a double value, so the entry under this key must
            // be stored as a double.
            get
            {
                if (this.Dictionary.ContainsKey("Hantenritsu"))
                {
                    return (double)this.Dictionary["Hantenritsu"];
                }
                return 0.3;
            }
            set
            {
                this.Dictionary["Hantenritsu"] = value;
            }
        }

        /// <summary>
        /// The sound path defaults are bare relative names. How they resolve depends on the working
        /// directory of the code that opens them.
        /// </summary>
        public string ZenbaStartSoundFilePath
        {
            get 
            {
                if (this.Dictionary.ContainsKey("ZenbaStartSoundFilePath"))
                {
                    return (string)this.Dictionary["ZenbaStartSoundFilePath"];
                }
                return "Start.wav";
            }
            set
            {
                this.Dictionary["ZenbaStartSoundFilePath"] = value;
            }
        }
        
        public string ZenbaEndSoundFilePath
        {
            get
            {
                if (this.Dictionary.ContainsKey("ZenbaEndSoundFilePath"))
                {
                    return (string)this.Dictionary["ZenbaEndSoundFilePath"];
                }
                return "End.wav";
            }
            set
            {
                this.Dictionary["ZenbaEndSoundFilePath"] = value;
            }
        }

        /// <summary>
        /// The key is the property name exactly as spelled here, and it must stay that way for
        /// values already saved under it to be found.
        /// </summary>
        public string GobaStartSoundFilaPath
        {
            get 
            {
                if (this.Dictionary.ContainsKey("GobaStartSoundFilaPath"))
                {
                    return (string)this.Dictionary["GobaStartSoundFilaPath"];
                }
                return "Start.wav";
            }
            set
            {
                this.Dictionary["GobaStartSoundFilaPath"] = value;
            }
        }

        public string GobaEndSoundFilePath
        {
            get
            {
                if (this.Dictionary.ContainsKey("GobaEndSoundFilePath"))
                {
                    return (string)this.Dictionary["GobaEndSoundFilePath"];
                }
                return "End.wav";
            }
            set
            {
                this.Dictionary["GobaEndSoundFilePath"] = value;
            }
        }

        public DateTime ZenbaStartTime
        {
            get
            {
                if (this.Dictionary.ContainsKey("ZenbaStartTime"))
                {
                    return (DateTime)this.Dictionary["ZenbaStartTime"];
                }
                // Only the time of day differs among the four time defaults; they all share the
                // same fixed date part. Here 8:55 pairs with ZenbaEndTime's 10:55, a two-hour
                // span.
                return new DateTime(2000, 1, 1, 8, 55, 0);
            }
            set
            {
                this.Dictionary["ZenbaStartTime"] = value;
            }
        }

        public DateTime ZenbaEndTime
        {
            get
            {
                if (this.Dictionary.ContainsKey("ZenbaEndTime"))
                {
                    return (DateTime)this.Dictionary["ZenbaEndTime"];
                }
                return new DateTime(2000, 1, 1, 10, 55, 0);
            }
            set
            {
                this.Dictionary["ZenbaEndTime"] = value;
            }
        }

        public DateTime GobaStartTime
        {
            get
            {
                if (this.Dictionary.ContainsKey("GobaStartTime"))
                {
                    return (DateTime)this.Dictionary["GobaStartTime"];
                }
                // Defaults to 12:25, which pairs with GobaEndTime's 14:55 for a span of two and a
                // half hours.
                return new DateTime(2000, 1, 1, 12, 25, 0);
            }
            set
            {
                this.Dictionary["GobaStartTime"] = value;
            }
        }

        public DateTime GobaEndTime
        {
            get
            {
                if (this.Dictionary.ContainsKey("GobaEndTime"))
                {
                    return (DateTime)this.Dictionary["GobaEndTime"];
                }
                return new DateTime(2000, 1, 1, 14, 55, 0);
            }
            set
            {
                this.Dictionary["GobaEndTime"] = value;
            }
        }

        public double SashineWariai
        {
            get
            {
                if (this.Dictionary.ContainsKey("SashineWariai"))
                {
                    return (double)this.Dictionary["SashineWariai"];
                }
                return 1.0;
            }
            set
            {
                this.Dictionary["SashineWariai"] = value;
            }
        }

        public int Kaine
        {
            get
            {
                if (this.Dictionary.ContainsKey("Kaine"))
                {
                    return (int)this.Dictionary["Kaine"];
                }
                return 100;
            }
            set
            {
                this.Dictionary["Kaine"] = value;
            }
        }

        /// <summary>
        /// Defaults to 30 minutes. The stored entry must be a TimeSpan, not a count of minutes.
        /// </summary>
        public TimeSpan AlarmTimeSpan
        {
            get
            {
                if (this.Dictionary.ContainsKey("AlarmTimeSpan"))
                {
                    return (TimeSpan)this.Dictionary["AlarmTimeSpan"];
                }
                return TimeSpan.FromMinutes(30);
            }
            set
            {
                this.Dictionary["AlarmTimeSpan"] = value;
            }
        }

        public Velvotec.Libraries.IO.File AlarmFile
        {
            get 
            {
                // When no entry exists, each read builds a new File object. Two reads then return
                // different instances, and changes to one are kept only if it is assigned back
                // through the setter.
                if (this.Dictionary.ContainsKey("AlarmFile"))
                {
                    return (Velvotec.Libraries.IO.File)this.Dictionary["AlarmFile"];
                }
                return new Libraries.IO.File("alarm.wav");
            }
            set
            {
                this.Dictionary["AlarmFile"] = value;
            }
        }

        /// <summary>
        /// Defaults to true when the key is absent, including after a Load that found no entry for
        /// it.
        /// </summary>
        public bool EnabledWindowMoveToFrontByAlarm
        {
            get 
            {
                if (this.Dictionary.ContainsKey("EnabledWindowMoveToFrontByAlarm"))
                {
                    return (bool)this.Dictionary["EnabledWindowMoveToFrontByAlarm"];
                }
                return true;
            }
            set
            {
                this.Dictionary["EnabledWindowMoveToFrontByAlarm"] = value;
            }
        }

        public string Memo
        {
            get
            {
                // Returns an empty string rather than null when unset, so the default case needs
                // no null check.
                if (this.Dictionary.ContainsKey("Memo"))
                {
                    return (string)this.Dictionary["Memo"];
                }
                return "";
            }
            set
            {
                this.Dictionary["Memo"] = value;
            }
        }

        /// <summary>
        /// Four alarms share this shape: an enable flag, an hour, a minute and a sound File. Their
        /// defaults are 8:57, 10:57, 12:27 and 14:57, each with the flag set to true.
        /// </summary>
        public bool EnabledZenbaYoritsukiAlarm
        {
            get 
            {
                if (this.Dictionary.ContainsKey("EnabledZenbaYoritsukiAlarm"))
                {
                    return (bool)this.Dictionary["EnabledZenbaYoritsukiAlarm"];
                }
                return true;
            }
            set
            {
                this.Dictionary["EnabledZenbaYoritsukiAlarm"] = value;
            }
        }

        /// <summary>
        /// Hour and minute are plain ints with no range check, so a setter stores values such as 25
        /// or -1 unchanged.
        /// </summary>
        public int ZenbaYoritsukiAlarmHour
        {
            get
            {
                if (this.Dictionary.ContainsKey("ZenbaYoritsukiAlarmHour"))
                {
                    return (int)this.Dictionary["ZenbaYoritsukiAlarmHour"];
                }
                return 8;
            }
            set
            {
                this.Dictionary["ZenbaYoritsukiAlarmHour"] = value;
            }
        }

        /// <summary>
        /// This key leaves out the "Alarm" part used by the hour key; keep each key as written.
        /// </summary>
        public int ZenbaYoritsukiMinutes
        {
            get
            {
                if (this.Dictionary.ContainsKey("ZenbaYoritsukiMinutes"))
                {
                    return (int)this.Dictionary["ZenbaYoritsukiMinutes"];
                }
                return 57;
            }
            set
            {
                this.Dictionary["ZenbaYoritsukiMinutes"] = value;
            }
        }

        public Velvotec.Libraries.IO.File ZenbaYoritsukiAlarmFile
        {
            get
            {
                if (this.Dictionary.ContainsKey("ZenbaYoritsukiAlarmFile"))
                {
                    return (Velvotec.Libraries.IO.File)this.Dictionary["ZenbaYoritsukiAlarmFile"];
                }
                // This default uses the same relative name as the start sound paths above.
                return new Libraries.IO.File("Start.wav");
            }
            set
            {
                this.Dictionary["ZenbaYoritsukiAlarmFile"] = value;
            }
        }

        public bool EnabledZenbikeAlarm
        {
            get
            {
                if (this.Dictionary.ContainsKey("EnabledZenbikeAlarm"))
                {
                    return (bool)this.Dictionary["EnabledZenbikeAlarm"];
                }
                return true;
            }
            set
            {
                this.Dictionary["EnabledZenbikeAlarm"] = value;
            }
        }

        public int ZenbikeAlarmHour
        {
            get
            {
                if (this.Dictionary.ContainsKey("ZenbikeAlarmHour"))
                {
                    return (int)this.Dictionary["ZenbikeAlarmHour"];
                }
                return 10;
            }
            set
            {
                this.Dictionary["ZenbikeAlarmHour"] = value;
            }
        }

        public int ZenbikeAlarmMinutes
        {
            get
            {
                if (this.Dictionary.ContainsKey("ZenbikeAlarmMinutes"))
                {
                    return (int)this.Dictionary["ZenbikeAlarmMinutes"];
                }
                return 57;
            }
            set
            {
                this.Dictionary["ZenbikeAlarmMinutes"] = value;
            }
        }

        public Velvotec.Libraries.IO.File ZenbikeAlarmFile
        {
            get
            {
                if (this.Dictionary.ContainsKey("ZenbikeAlarmFile"))
                {
                    return (Velvotec.Libraries.IO.File)this.Dictionary["ZenbikeAlarmFile"];
                }
                // This default uses the same relative name as the end sound paths above.
                return new Libraries.IO.File("End.wav");
            }
            set
            {
                this.Dictionary["ZenbikeAlarmFile"] = value;
            }
        }

        public bool EnabledGobaYoritsukiAlarm
        {
            get
            {
                if (this.Dictionary.ContainsKey("EnabledGobaYoritsukiAlarm"))
                {
                    return (bool)this.Dictionary["EnabledGobaYoritsukiAlarm"];
                }
                return true;
            }
            set
            {
                this.Dictionary["EnabledGobaYoritsukiAlarm"] = value;
            }
        }

        public int GobaYoritsukiAlarmHour
        {
            get
            {
                if (this.Dictionary.ContainsKey("GobaYoritsukiAlarmHour"))
                {
                    return (int)this.Dictionary["GobaYoritsukiAlarmHour"];
                }
                return 12;
            }
            set
            {
                this.Dictionary["GobaYoritsukiAlarmHour"] = value;
            }
        }

        public int GobaYoritsukiMinutes
        {
            get
            {
                if (this.Dictionary.ContainsKey("GobaYoritsukiMinutes"))
                {
                    return (int)this.Dictionary["GobaYoritsukiMinutes"];
                }
                return 27;
            }
            set
            {
                this.Dictionary["GobaYoritsukiMinutes"] = value;
            }
        }

        public Velvotec.Libraries.IO.File GobaYoritsukiAlarmFile
        {
            get
            {
                if (this.Dictionary.ContainsKey("GobaYoritsukiAlarmFile"))
                {
                    return (Velvotec.Libraries.IO.File)this.Dictionary["GobaYoritsukiAlarmFile"];
                }
                return new Libraries.IO.File("Start.wav");
            }
            set
            {
                this.Dictionary["GobaYoritsukiAlarmFile"] = value;
            }
        }

        public bool EnabledOobikeAlarm
        {
            get
            {
                if (this.Dictionary.ContainsKey("EnabledOobikeAlarm"))
                {
                    return (bool)this.Dictionary["EnabledOobikeAlarm"];
                }
                return true;
            }
            set
            {
                this.Dictionary["EnabledOobikeAlarm"] = value;
            }
        }

        public int OobikeAlarmHour
        {
            get
            {
                if (this.Dictionary.ContainsKey("OobikeAlarmHour"))
                {
                    return (int)this.Dictionary["OobikeAlarmHour"];
                }
                return 14;
            }
            set
            {
                this.Dictionary["OobikeAlarmHour"] = value;
            }
        }

        public int OobikeAlarmMinutes
        {
            get
            {
                if (this.Dictionary.ContainsKey("OobikeAlarmMinutes"))
                {
                    return (int)this.Dictionary["OobikeAlarmMinutes"];
                }
                return 57;
            }
            set
            {
                this.Dictionary["OobikeAlarmMinutes"] = value;
            }
        }

        public Velvotec.Libraries.IO.File OobikeAlarmFile
        {
            get
            {
                if (this.Dictionary.ContainsKey("OobikeAlarmFile"))
                {
                    return (Velvotec.Libraries.IO.File)this.Dictionary["OobikeAlarmFile"];
                }
                return new Libraries.IO.File("End.wav");
            }
            set
            {
                this.Dictionary["OobikeAlarmFile"] = value;
            }
        }
        
        public double GyakusashineWariai
        {
            get
            {
                if (this.Dictionary.ContainsKey("GyakusashineWariai"))
                {
                    return (double)this.Dictionary["GyakusashineWariai"];
                }
                // Defaults to 0.5, half of SashineWariai's default of 1.0.
                return 0.5;
            }
            set
            {
                this.Dictionary["GyakusashineWariai"] = value;
            }
        }

        /// <summary>
        /// Every getter, setter, Save and Load goes through here, so File must already be valid
        /// when the first of them runs. The instance is cached for the object's lifetime and never
        /// replaced, so a later change to File is not picked up.
        /// </summary>
        private StoragebleDictionary<string> Dictionary
        {
            get
            {
                if (this._dictionary == null)
                {
                    this._dictionary = new StoragebleDictionary<string>(this.File);
                }
                return this._dictionary;
            }
        }

        public Point Location
        {
            get
            {
                if (this.Dictionary.ContainsKey("Location"))
                {
                    return (Point)this.Dictionary["Location"];
                }
                // Defaults to (600, 300) when no point is stored; a stored entry must be a Point.
                return new Point(600, 300);
            }
            set
            {
                this.Dictionary["Location"] = value;
            }
        }

        /// <summary>
        /// These fixed file names are handed to the base class through the overrides; this class
        /// reads only File, never the names directly.
        /// </summary>
        protected override string DefaultFileName
        {
            get { return "default_setting.dat"; }
        }

        protected override string FileName
        {
            get { return "setting.dat"; }
        }

        /// <summary>
        /// Copies 27 settings by reading aData's properties, so any key missing in aData is written
        /// here as that property's default. After Apply, this dictionary holds explicit entries for
        /// all 27 keys. The four start and end times and the four sound file paths are not copied
        /// and keep this instance's values. A null aData throws on the first read. Nothing is saved
        /// here; Save must follow to persist the result.
        /// </summary>
        public void Apply(SettingData aData)
        {
            this.Toushigaku = aData.Toushigaku;
            this.Tanikabu = aData.Tanikabu;
            this.Hantenritsu = aData.Hantenritsu;
            this.SashineWariai = aData.SashineWariai;
            this.Kaine = aData.Kaine;
            this.AlarmTimeSpan = aData.AlarmTimeSpan;
            this.AlarmFile = aData.AlarmFile;
            this.EnabledWindowMoveToFrontByAlarm = aData.EnabledWindowMoveToFrontByAlarm;
            this.GyakusashineWariai = aData.GyakusashineWariai;
            this.Memo = aData.Memo;
            // Location is copied as well, so applying settings also moves the stored point.
            this.Location = aData.Location;
            this.EnabledZenbaYoritsukiAlarm = aData.EnabledZenbaYoritsukiAlarm;
            this.ZenbaYoritsukiAlarmHour = aData.ZenbaYoritsukiAlarmHour;
            this.ZenbaYoritsukiMinutes = aData.ZenbaYoritsukiMinutes;
            this.ZenbaYoritsukiAlarmFile = aData.ZenbaYoritsukiAlarmFile;
            this.EnabledZenbikeAlarm = aData.EnabledZenbikeAlarm;
            this.ZenbikeAlarmHour = aData.ZenbikeAlarmHour;
            this.ZenbikeAlarmMinutes = aData.ZenbikeAlarmMinutes;
            this.ZenbikeAlarmFile = aData.ZenbikeAlarmFile;
            this.EnabledGobaYoritsukiAlarm = aData.EnabledGobaYoritsukiAlarm;
            this.GobaYoritsukiAlarmHour = aData.GobaYoritsukiAlarmHour;
            this.GobaYoritsukiMinutes = aData.GobaYoritsukiMinutes;
            this.GobaYoritsukiAlarmFile = aData.GobaYoritsukiAlarmFile;
            this.EnabledOobikeAlarm = aData.EnabledOobikeAlarm;
            this.OobikeAlarmHour = aData.OobikeAlarmHour;
            this.OobikeAlarmMinutes = aData.OobikeAlarmMinutes;
            this.OobikeAlarmFile = aData.OobikeAlarmFile;
        }

        /// <summary>
        /// Writes through the dictionary's own Save, first creating the dictionary if no property
        /// has been touched yet. The base class's Save is overridden, not called.
        /// </summary>
        public override void Save()
        {
            this.Dictionary.Save();
        }

        /// <summary>
        /// Delegates to the dictionary's Load, creating the dictionary first if needed. The base
        /// class's Load is overridden, not called.
        /// </summary>
        public override void Load()
        {
            this.Dictionary.Load();
        }
    }
}
