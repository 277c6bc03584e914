/*
 * Enum converter that reads its display text from the Messages resource manager.
 */
using System;
using System.Resources;

namespace DalvaNex
{
    public class LocalizedEnumConverter : ResourceEnumConverter
    {
        public LocalizedEnumConverter(Type type) : base(type, Properties.Messages.ResourceManager) { }
    }
}
