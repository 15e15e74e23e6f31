// Stand-in for the licence dongle's .NET API (namespace grdlic), which is not available here.
// It carries only the members that gcfg and GalvaTec (their Guardant classes) call, under
// both spellings they use, and stands for an absent dongle: every call answers DongleNotFound.
namespace grdlic
{
    public enum Status
    {
        Ok = 0,
        GS_OK = Ok,
        DongleNotFound = 1,
        ERR_UNKNOWN = 34
    }

    public enum GrdMemoryWriteMode
    {
        Data = 0,
        GRD_WRITE_USE_ECC = Data
    }

    public enum FeatureEncryptMode
    {
        Raw = 0,
        GRD_FEATURE_ENC_MODE = Raw
    }

    public class VendorCodes
    {
        public VendorCodes(uint publicCode, uint privateReadCode, uint privateWriteCode)
        {
        }
    }

    public static class GrdlicApi
    {
        public static Status GrdGetApiVersion(out uint version, out uint major, out uint minor)
        {
            version = 0;
            major = 0;
            minor = 0;
            return Status.DongleNotFound;
        }

        public static Status GrdGetLicenseInfo(string visibility, string filter, out string licenses)
        {
            licenses = null;
            return Status.DongleNotFound;
        }

        public class Feature
        {
            public Feature(uint featureNumber)
            {
            }

            public Status Login(VendorCodes vendorCodes, string visibility) { return Status.DongleNotFound; }

            public Status Check(string data = null) { return Status.DongleNotFound; }

            public Status MemoryGetSize(uint memoryId, out long size)
            {
                size = 0;
                return Status.DongleNotFound;
            }

            public Status MemoryRead(uint memoryId, uint offset, uint length, byte[] buffer) { return Status.DongleNotFound; }

            public Status MemoryWrite(uint memoryId, uint offset, GrdMemoryWriteMode mode, uint length, byte[] data) { return Status.DongleNotFound; }

            public Status Encrypt(byte[] block, FeatureEncryptMode mode, byte[] iv) { return Status.DongleNotFound; }

            public Status Decrypt(byte[] block, FeatureEncryptMode mode, byte[] iv) { return Status.DongleNotFound; }

            public Status Logout() { return Status.DongleNotFound; }
        }
    }
}
