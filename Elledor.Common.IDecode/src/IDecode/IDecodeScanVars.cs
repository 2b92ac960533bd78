/*
 * Defines license-status and registration-result codes with explicit numeric values, and a generic
 * wrapper that pairs a scanned value with a UTC timestamp and its type.
 */
using System;
using IDecode.PC;

namespace Elledor.Common.IDecode
{
    public enum IDecodeLicenseStatus
    {
        Registered = 0,
        Trial = 1,
        TrialExpired = 2,
        Unregistered = 3,
        Unknown = 4
    }

    public enum IDecodeRegistrationResult
    {
        RegistrationError = -1,
        Success = 0,
        ErrorPC = 1,
        ErrorPSN = 2,
        ErrorRANGE = 3,
        ErrorUSN = 4,
        ErrorF1CRC = 5,
        ErrorF2CRC = 6,
        DuplicateKey = 9,
        UnrenewableTrial = 10
    }

    public class IdTypeWrapper<T>
    {
        public IdTypeWrapper(T value) {
            // The timestamp is taken when the wrapper is constructed, in UTC.
            _scanTime = DateTime.UtcNow;
            _wrappedValue = value;
            // Records the type argument T, not the runtime type of value.
            _wrappedType = typeof(T);
        }

        DateTime _scanTime;
        public DateTime ScanTime { get { return _scanTime; } }

        Type _wrappedType;
        public Type WrappedType { get { return _wrappedType; } }

        T _wrappedValue;
        public T WrappedValue { get { return _wrappedValue; } }

    }

}
