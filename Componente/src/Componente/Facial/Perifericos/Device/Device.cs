/*
 * Represents one device entry with its owning class, display name and icon. Disposing it releases
 * the icon. Instances sort by name, and a null name on the left operand is first replaced by an
 * empty string.
 */
using System;
using System.Drawing;

namespace Componente.Facial.Perifericos.Device
{
    public class Device : IDisposable, IComparable, IComparable<Device>
    {
        internal Device(DeviceClass cls, string name, Icon icon)
        {
            this.Class = cls;
            this.Name = name;
            this.Icon = icon;
        }
        public string Name { get; set; }
        public DeviceClass Class { get; }
        public Icon Icon { get; private set; }
        public override string ToString() => this.Name;

        public void Dispose()
        {
            if (this.Icon != null)
            {
                this.Icon.Dispose();
                this.Icon = null;
            }
        }

        int IComparable.CompareTo(object obj) => this.CompareTo(obj as Device);
        public int CompareTo(Device other)
        {
            // Comparing against null throws instead of ordering it first. The non-generic overload
            // turns any non-Device object into null, so it throws too.
            if (other == null)
                throw new ArgumentNullException("other");
            if (this.Name == null)
                this.Name = "";
            return this.Name.CompareTo(other.Name);
        }
    }
}
