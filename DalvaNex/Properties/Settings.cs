using System.Configuration;

namespace DalvaNex.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Every setting is assigned its own value before it is saved: Mono's settings provider
        /// writes a setting that was only read from its default as an empty value, which the next
        /// start would read back.
        /// </summary>
        public Settings()
        {
            SettingsSaving += (sender, e) =>
            {
                foreach (SettingsProperty p in Properties)
                    this[p.Name] = this[p.Name];
            };
        }
    }
}
