/*
 * Holds a device identifier and physical path, with ToString showing both for logs.
 */
namespace DalleRex
{
    public class DeviceInfo
    {
        public override string ToString()
        {
            return "DeviceInfo[id: " + Id + ", path: " + PhysicalPath + "]";
        }

        public string Id { get; set; }

        public string PhysicalPath { get; set; }

    }
}
