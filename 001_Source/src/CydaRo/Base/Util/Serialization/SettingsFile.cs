namespace CydaRo.Serialization {
    using App.Interop;
    using S=CydaRo.SDK;
    using System;
    using System.IO;
    using System.Xml.Serialization;

    [Serializable()]
    public abstract class SettingsFile {
        private string m_sFileName = string.Empty;

        public SettingsFile() {}

        [XmlIgnore()]
        public string FileName {
            get {return m_sFileName;}
            set {m_sFileName = WithSettingsExtension(value);}
        }
        protected static string WithSettingsExtension(string p_filename) {
            return Path.ChangeExtension(p_filename, SettingsSerializer.Extension);
        }
        protected static SettingsFile Load(string p_filename, Type p_objType) {
            string sFilename = WithSettingsExtension(p_filename);
            SettingsFile sf = SettingsSerializer.Load(sFilename, p_objType) as SettingsFile;
            sf.m_sFileName = sFilename;
            return sf;
        }

        public virtual void Save() {
            SettingsSerializer.Save(this, m_sFileName);
        }
    }
}
