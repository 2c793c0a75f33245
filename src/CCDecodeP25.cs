using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CCDecodeP25
{
    /// <summary>
    /// Maps a channel identifier to its frequency identifier record.
    /// </summary>
    public class P25FrequencyIdentifiers : Dictionary<int, P25FrequencyIdentifier> { }

    public static class Utilities
    {
        /// <summary>
        /// Empty input returns true, so callers must check the length as well.
        /// </summary>
        public static bool isAllHex(string hex)
        {
            return isAllHex(hex.ToCharArray());
        }
        public static bool isAllHex(char[] chars)
        {
            foreach (char c in chars)
            {
                if (!(c >= '0' && c <= '9' || c >= 'a' && c <= 'f' || c >= 'A' && c <= 'F'))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// A message counts as valid when it has a 24-character all-hex payload. With colons,
        /// spaces are stripped and only the first 24-character segment is checked, so a later valid
        /// segment is never reached if an earlier 24-character one fails.
        /// </summary>
        public static bool isValidP25Message(string Message)
        {
            if (Message.Contains(':'))
            {
                var messagelist = Message.Trim().Replace(" ", "").Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var m in messagelist)
                {
                    if (m.Length == 24)
                    {
                        return isAllHex(m);
                    }
                }
            }
            else
            {
                // Without colons the length test runs before spaces are removed, so a string that
                // is 24 characters only once spaces are stripped is rejected.
                if (Message.Trim().Length == 24)
                {
                    return isAllHex(Message.Trim().Replace(" ", ""));
                }
            }

            return false;
        }
        /// <summary>
        /// Repeats the validation rules and returns the payload with spaces removed; it throws
        /// P25InvalidMessage when no payload qualifies.
        /// </summary>
        public static String getP25Message(string Message)
        {
            if (isValidP25Message(Message))
            {
                if (Message.Contains(':'))
                {
                    var messagelist = Message.Trim().Replace(" ", "").Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (var m in messagelist)
                    {
                        if (m.Length == 24 && isAllHex(m))
                        {
                            return m;
                        }
                    }
                }
                else
                {
                    if (Message.Trim().Length == 24 && isAllHex(Message.Trim().Replace(" ", "")))
                    {
                        return Message.Trim().Replace(" ", "");
                    }
                }
            }

            throw new P25InvalidMessage();
        }
        public static String getFrequencyString(double Frequency)
        {
            // Uses the current culture's number format, so a comma decimal separator yields no "."
            // and takes the ".00000" path.
            return getFrequencyString(Frequency.ToString());
        }
        /// <summary>
        /// Pads the fractional part to at least five digits but never truncates it, so "851.0125"
        /// becomes "851.01250" and "851" becomes "851.00000".
        /// </summary>
        public static String getFrequencyString(string Frequency)
        {
            if (Frequency.Contains("."))
            {
                var f = Frequency.Split(new[] { "." }, StringSplitOptions.None);

                return f[0] + "." + f[1].PadRight(5, '0');
            }
            return Frequency + ".00000";
        }
    }
    public class P25MotorolaPatch
    {
        public int SupergroupID { get; set; }
        public int TalkgroupID1 { get; set; }
        public int TalkgroupID2 { get; set; }
        public int TalkgroupID3 { get; set; }
    }
    public class P25GroupVoiceChannelGrantUpdate
    {
        public int Identifier1 { get; set; }
        public int Channel1 { get; set; }
        public int TalkgroupID1 { get; set; }
        public int Identifier2 { get; set; }
        public int Channel2 { get; set; }
        public int TalkgroupID2 { get; set; }
    }
    public enum P25ReturnType
    {
        Unknown = 0,
        NotEnoughInformation = 1,
        GroupVoiceChannelGrant = 2,
        GroupVoiceChannelGrantUpdate = 3,
        GroupAffiliationResponse = 4,
        UnitRegistrationResponse = 5,
        DeregistrationAcknowledge = 6,
        IdentifierUpdate = 7,
        MotorolaPatch = 8
    }
    public enum P25ServiceOptionsMode
    {
        Circuit = 0,
        Packet = 1
    }
    public enum P25ServiceOptionsDuplex
    {
        Half = 0,
        Full = 1
    }
    /// <summary>
    /// Values run from highest priority at 0 to lowest at 6, with 7 reserved.
    /// </summary>
    public enum P25ServiceOptionsPriorityLevel
    {
        Highest = 0,
        SysDefinable110 = 1,
        SysDefinable101 = 2,
        Default = 3,
        SysDefinable011 = 4,
        SysDefinable010 = 5,
        Lowest = 6,
        Reserved000 = 7
    }
    public enum P25GroupAffiliationType
    {
        Local = 0,
        Global = 1
    }
    public enum P25GroupAffiliationValue
    {
        Accept = 0,
        Fail = 1,
        Deny = 2,
        Refused = 3
    }
    public enum P25UnitRegistrationValue
    {
        Accept = 0,
        Fail = 1,
        Deny = 2,
        Refused = 3
    }
    public class P25OctetIsNull : Exception
    {
        public P25OctetIsNull()
            : base("Requested Octet is Null!") { }
        public P25OctetIsNull(string message)
            : base(message) { }
        public P25OctetIsNull(string message, Exception innerException)
            : base(message, innerException) { }
        protected P25OctetIsNull(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
