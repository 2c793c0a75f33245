/*
 * Checks text lines for a P25 trunking message of 24 hex digits and pulls that message out, then
 * gives typed access to the twelve octets of one TSBK. The result and payload types, enums and
 * exceptions used while decoding are declared alongside. A line may hold the message alone, or as
 * one of several colon-separated fields. getP25Message re-runs the isValidP25Message test before
 * returning the field. P25Message keeps its octets as the hex text it was given and converts them
 * only when read, so a null or non-hex octet fails at the first read rather than at construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace CCDecodeP25
{
    /// <summary>
    /// Maps an int key to one channel plan; as a plain Dictionary, adding an existing key throws
    /// ArgumentException.
    /// </summary>
    public class P25FrequencyIdentifiers : Dictionary<int, P25FrequencyIdentifier> { }

    public static class Utilities
    {
        /// <summary>
        /// A null string throws at ToCharArray, and an empty string yields true because the loop
        /// never runs.
        /// </summary>
        public static bool isAllHex(string hex)
        {
            return isAllHex(hex.ToCharArray());
        }
        public static bool isAllHex(char[] chars)
        {
            foreach (char c in chars)
            {
                // Both letter cases count as hex, but a space or any other character makes the
                // result false.
                if (!(c >= '0' && c <= '9' || c >= 'a' && c <= 'f' || c >= 'A' && c <= 'F'))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// With a colon present, all spaces are removed, the text is split on colons and empty
        /// fields are dropped. Only the first field of exactly 24 characters decides the result, so
        /// a later valid field is never reached. Without a colon, the length is taken after
        /// trimming but before inner spaces are removed.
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
                if (Message.Trim().Length == 24)
                {
                    return isAllHex(Message.Trim().Replace(" ", ""));
                }
            }

            return false;
        }
        /// <summary>
        /// Repeats the parsing of isValidP25Message and returns the same first 24-character field.
        /// For example, "12:0123456789ABCDEF01234567" splits into "12" and the 24-digit field, and
        /// the second is returned. Any text that fails the test throws P25InvalidMessage.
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
            // Written with the invariant culture, so the decimal separator is always ".".
            return getFrequencyString(Frequency.ToString(CultureInfo.InvariantCulture));
        }
        /// <summary>
        /// Pads the part after the dot to at least five digits and never shortens it: "851.0125"
        /// becomes "851.01250" and "851.012345" stays as it is. Text after a second dot is dropped.
        /// </summary>
        public static String getFrequencyString(string Frequency)
        {
            if (Frequency.Contains("."))
            {
                var f = Frequency.Split(new[] { "." }, StringSplitOptions.None);

                return f[0] + "." + f[1].PadRight(5, '0');
            }
            // Text with no dot gets five zeros, so "851" becomes "851.00000".
            return Frequency + ".00000";
        }
    }
    /// <summary>
    /// Plain data: one supergroup number and three talkgroup numbers, each defaulting to 0.
    /// </summary>
    public class P25MotorolaPatch
    {
        public int SupergroupID { get; set; }
        public int TalkgroupID1 { get; set; }
        public int TalkgroupID2 { get; set; }
        public int TalkgroupID3 { get; set; }
    }
    /// <summary>
    /// Two grants in one record, each an identifier, channel and talkgroup triple with the same
    /// number suffix.
    /// </summary>
    public class P25GroupVoiceChannelGrantUpdate
    {
        public int Identifier1 { get; set; }
        public int Channel1 { get; set; }
        public int TalkgroupID1 { get; set; }
        public int Identifier2 { get; set; }
        public int Channel2 { get; set; }
        public int TalkgroupID2 { get; set; }
    }
    /// <summary>
    /// Explicit values keep stored numbers stable; Unknown is 0, so it is also the MessageType of a
    /// new P25Return.
    /// </summary>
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
    /// Runs from Highest at 0 to Reserved000 at 7, so a larger enum value means a lower place in
    /// this order.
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
    /// <summary>
    /// Same four values as P25GroupAffiliationValue, kept as a separate type so the two results
    /// cannot be mixed up.
    /// </summary>
    public enum P25UnitRegistrationValue
    {
        Accept = 0,
        Fail = 1,
        Deny = 2,
        Refused = 3
    }
    /// <summary>
    /// One TSBK: twelve octets, each given as two hex digits. Reading an octet that is null
    /// throws P25OctetIsNull.
    /// </summary>
    public class P25Message
    {
        /// <summary>
        /// Index 0 to 11 matches the constructor argument order; nothing is checked when the octets
        /// are stored.
        /// </summary>
        private string[] octets { get; set; }
        public P25Message(string oct0, string oct1, string oct2, string oct3, string oct4, string oct5, string oct6, string oct7, string oct8, string oct9, string oct10, string oct11)
        {
            this.octets = new[] { oct0, oct1, oct2, oct3, oct4, oct5, oct6, oct7, oct8, oct9, oct10, oct11 };
        }
        private string octet(int index)
        {
            // An index outside 0 to 11 fails earlier, with the array's IndexOutOfRangeException.
            if (this.octets[index] == null)
            {
                throw new P25OctetIsNull();
            }
            return this.octets[index];
        }
        private string octBIN(int index)
        {
            // Parses the hex text and then writes it in base 2, padded to eight digits: "3A" is
            // 58, which gives "111010" and then "00111010". Non-hex text throws FormatException.
            return Convert.ToString(Convert.ToInt32(octet(index), 16), 2).PadLeft(8, '0');
        }
        /// <summary>
        /// Only octets 2 to 9 are exposed as hex, and only 2, 3, 4 and 6 as binary; octets 0 and 1
        /// are read through opCode, ProtectedTrunking and ManufacturerID.
        /// </summary>
        public string oct2 { get { return octet(2); } }
        public string oct3 { get { return octet(3); } }
        public string oct4 { get { return octet(4); } }
        public string oct5 { get { return octet(5); } }
        public string oct6 { get { return octet(6); } }
        public string oct7 { get { return octet(7); } }
        public string oct8 { get { return octet(8); } }
        public string oct9 { get { return octet(9); } }
        public string octBIN2 { get { return octBIN(2); } }
        public string octBIN3 { get { return octBIN(3); } }
        public string octBIN4 { get { return octBIN(4); } }
        public string octBIN6 { get { return octBIN(6); } }
        /// <summary>
        /// Octet 1: 0 for standard messages, 0x90 for Motorola.
        /// </summary>
        public int ManufacturerID { get { return Convert.ToInt32(octet(1), 16); } }
        /// <summary>
        /// The six low bits of octet 0 as binary text.
        /// </summary>
        public string opCode { get { return octBIN(0).Substring(2, 6); } }
        /// <summary>
        /// The second bit from the top of octet 0.
        /// </summary>
        public bool ProtectedTrunking { get { return octBIN(0).Substring(1, 1) == "1"; } }
    }
    /// <summary>
    /// Carries header fields copied from a P25Message next to one property for each kind of
    /// payload. MessageType tells which payload property a reader should use.
    /// </summary>
    public class P25Return
    {
        public P25Message OriginalMessage { get; set; }
        public DateTime TimeStamp { get; set; }
        public int ManufacturerID { get; set; }
        public string opCode { get; set; }
        public bool ProtectedTrunking { get; set; }
        public P25ReturnType MessageType { get; set; }
        public P25GroupVoiceChannelGrantSingleBlock dataGroupVoiceChannelGrant { get; set; }
        public P25MotorolaPatch dataMotorolaPatch { get; set; }
        public P25GroupVoiceChannelGrantUpdate dataGroupVoiceChannelGrantUpdate { get; set; }
        public P25GroupAffiliationResponse dataGroupAffiliationResponse { get; set; }
        public P25UnitRegistrationResponse dataUnitRegistrationResponse { get; set; }
        public P25DeregistrationAcknowledge dataDeregistrationAcknowledge { get; set; }
        public P25IdentifierUpdate dataIdentifierUpdate { get; set; }
    }
    /// <summary>
    /// Decoded fields of a single-block group voice grant; Duplex, Mode and Priority hold enum
    /// values, and the other fields are plain numbers.
    /// </summary>
    public class P25GroupVoiceChannelGrantSingleBlock
    {
        public bool IsEmergency { get; set; }
        public bool IsProtected { get; set; }
        public P25ServiceOptionsDuplex Duplex { get; set; }
        public P25ServiceOptionsMode Mode { get; set; }
        public P25ServiceOptionsPriorityLevel Priority { get; set; }
        public int Identifier { get; set; }
        public int Channel { get; set; }
        public int TalkgroupID { get; set; }
        public int RadioID { get; set; }
    }
    public class P25GroupAffiliationResponse
    {
        public P25GroupAffiliationType LocalOrGlobal { get; set; }
        public P25GroupAffiliationValue GroupAffiliationValue { get; set; }
        public int AnnouncementTalkgroupID { get; set; }
        public int TalkgroupID { get; set; }
        public int RadioID { get; set; }
    }
    public class P25UnitRegistrationResponse
    {
        public P25UnitRegistrationValue RegistrationValue { get; set; }
        public int SystemID { get; set; }
        public int RadioID { get; set; }
        public int SourceAddress { get; set; }
    }
    /// <summary>
    /// Same channel plan fields as P25FrequencyIdentifier plus Bandwidth, keyed by its own
    /// IdentifierID.
    /// </summary>
    public class P25IdentifierUpdate
    {
        public int IdentifierID { get; set; }
        public double BaseFrequency { get; set; }
        public double ChannelSpacing { get; set; }
        public double TransmitOffset { get; set; }
        public double Bandwidth { get; set; }
    }
    /// <summary>
    /// The channel plan of one identifier, all in MHz.
    /// </summary>
    public class P25FrequencyIdentifier
    {
        public double BaseFrequency { get; set; }
        public double ChannelSpacing { get; set; }
        public double TransmitOffset { get; set; }
        /// <summary>
        /// Stores the three values as given, with no range or sign checks.
        /// </summary>
        public P25FrequencyIdentifier(double BaseFrequency, double ChannelSpacing, double TransmitOffset)
        {
            this.BaseFrequency = BaseFrequency;
            this.ChannelSpacing = ChannelSpacing;
            this.TransmitOffset = TransmitOffset;
        }
    }
    /// <summary>
    /// Each of these exceptions carries a fixed text unless it has a constructor that takes a
    /// message.
    /// </summary>
    public class P25ProtectedMessage : Exception
    {
        public P25ProtectedMessage()
            : base("Protected P25 Message!") { }
    }
    public class P25DuplicateDetected : Exception
    {
        public P25DuplicateDetected(string message)
            : base(message) { }
    }
    public class P25NoChannelIdentifiers : Exception
    {
        public P25NoChannelIdentifiers()
            : base("No Channel Identifiers!") { }
    }
    public class P25OctetIsNull : Exception
    {
        public P25OctetIsNull()
            : base("Requested Octet is Null!") { }
        public P25OctetIsNull(string message)
            : base(message) { }
        public P25OctetIsNull(string message, Exception innerException)
            : base(message, innerException) { }
        /// <summary>
        /// Lets the exception be rebuilt by the runtime serialization that the base Exception
        /// supports.
        /// </summary>
        protected P25OctetIsNull(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
