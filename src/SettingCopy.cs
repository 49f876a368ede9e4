/*
 * Holds one application-scoped setting's name, type and default value during initialization.
 */
using System;

namespace brireTor
{
    public class SettingCopy
    {
        public string PName { get; set; }
        public Type PType { get; set; }
        public object DefaultValue { get; set; }
    }
}
