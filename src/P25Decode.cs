/*
 * Turns a control message, given as raw text, as twelve two-digit hex octets or as a P25Message,
 * into a P25Return whose MessageType says which data field was filled. The three DecodeMessage
 * overloads all end in the P25Message one, which picks a private handler by opcode and
 * manufacturer ID. Each handler slices hex digits or binary-text bits out of fixed octets and
 * converts them to numbers. Decoding keeps state: identifier updates fill ChannelIdentifiers,
 * which GetFrequency needs to turn a grant's identifier and channel into a frequency. Three
 * message kinds also remember their last accepted copy, so a repeat within one second can be
 * rejected. Unhandled or protected messages come back as Unknown with no data, unless protection
 * is set to throw.
 */
using System;
using System.Linq;
using System.Text;

namespace CCDecodeP25
{
    /// <summary>
    /// One instance should see the message stream in order, because the frequency table and the
    /// duplicate checks depend on what was decoded before; none of that state is locked.
    /// </summary>
    public class P25Decode
    {
        /// <summary>
        /// Reads the channel-plan fields out of octets 2 to 9 into a P25IdentifierUpdate, which
        /// DecodeMessage then stores in ChannelIdentifiers.
        /// </summary>
        private P25IdentifierUpdate HandleIdentifierUpdate(P25Message message)
        {
            P25IdentifierUpdate data = new P25IdentifierUpdate();
            data.IdentifierID = Convert.ToInt32(message.octBIN2.Substring(0, 4), 2);
            // The base frequency is all 32 bits of octets 6 to 9, read as one hex number and
            // scaled by 0.000005; for example hex 000F4240 is 1,000,000 and gives 5.0.
            data.BaseFrequency = Convert.ToInt32(message.oct6 + message.oct7 + message.oct8 + message.oct9, 16) * 0.000005;
            // Spacing is a 10-bit count made from the low two bits of octet 4 and the eight bits
            // of octet 5, padded back to eight binary digits so leading zeros keep their place.
            // The count is multiplied by 0.125 and divided by 1000, so 100 gives 0.0125, the unit
            // GetFrequency adds to BaseFrequency.
            data.ChannelSpacing = (Convert.ToInt32(message.octBIN4.Substring(6, 2) + Convert.ToString(Convert.ToInt32(message.oct5, 16), 2).PadLeft(8, '0'), 2) * 0.125)/1000;
            // The offset layout depends on the value of octet 6, the top byte of the base
            // frequency. Because && binds tighter than ||, values 1 to 2 or 4 to 6 select the wide
            // layout, while 0, 3 and 7 up take the else branch; "05" is wide and "03" is narrow.
            if (Convert.ToInt32(message.oct6, 16) >= 1 && Convert.ToInt32(message.oct6, 16) <= 2 || Convert.ToInt32(message.oct6, 16) >= 4 && Convert.ToInt32(message.oct6, 16) <= 6)
            {
                // Wide layout: the low seven bits of octet 3 and the high six bits of octet 4 make
                // a 13-bit magnitude in steps of 0.25, so 1000 steps give 250.
                double TxOffset = Convert.ToInt32(message.octBIN3.Substring(1, 7) + message.octBIN4.Substring(0, 6), 2) * 0.25;
                // The sign is bit 0 of octet 3, the bit before the field: the offset is stored as
                // positive only when it is "1"; "0" makes it negative.
                if (message.octBIN3.Substring(0, 1) == "0")
                {
                    TxOffset *= -1;
                }
                data.TransmitOffset = TxOffset;
            }
            else
            {
                // Narrow layout: only the low two bits of octet 3 join the high six bits of octet
                // 4, giving an 8-bit magnitude of at most 255 × 0.25 = 63.75.
                double TxOffset = Convert.ToInt32(message.octBIN3.Substring(6, 2) + message.octBIN4.Substring(0, 6), 2) * 0.25;
                // Here the sign comes from bit 5 of octet 3, the bit before this field.
                if (message.octBIN3.Substring(5, 1) == "0")
                {
                    TxOffset *= -1;
                }
                data.TransmitOffset = TxOffset;
            }
            // Bandwidth comes from the low four bits of octet 2, below the identifier; only two
            // patterns are mapped, and any other pattern leaves 0.
            switch (message.octBIN2.Substring(4, 4))
            {
                case "0100":
                    data.Bandwidth = 0.00625;
                    break;
                case "0101":
                    data.Bandwidth = 0.0125;
                    break;
                default:
                    data.Bandwidth = 0;
                    break;
            }
            return data;
        }
        /// <summary>
        /// Maps the service-option bits of octet 2 to flags and priority, then reads identifier,
        /// channel, talkgroup and radio ID from octets 3 to 9.
        /// </summary>
        private P25GroupVoiceChannelGrantSingleBlock HandleGroupVoiceChannelGrantSingleBlock(P25Message message)
        {
            P25GroupVoiceChannelGrantSingleBlock data = new P25GroupVoiceChannelGrantSingleBlock();
            // Octet 2 bits from the left are 0 emergency, 1 protected, 2 duplex and 3 mode; bit 4
            // is not read, and bits 5 to 7 are the priority.
            data.IsEmergency = message.octBIN2.Substring(0, 1) == "1";
            data.IsProtected = message.octBIN2.Substring(1, 1) == "1";
            data.Duplex = (P25ServiceOptionsDuplex)(message.octBIN2.Substring(2, 1) == "1" ? 1 : 0);
            data.Mode = (P25ServiceOptionsMode)(message.octBIN2.Substring(3, 1) == "1" ? 1 : 0);
            // Three binary digits give eight patterns, and each one has a case here.
            switch (message.octBIN2.Substring(5, 3))
            {
                case "000":
                    data.Priority = P25ServiceOptionsPriorityLevel.Reserved000;
                    break;
                case "001":
                    data.Priority = P25ServiceOptionsPriorityLevel.Lowest;
                    break;
                case "010":
                    data.Priority = P25ServiceOptionsPriorityLevel.SysDefinable010;
                    break;
                case "011":
                    data.Priority = P25ServiceOptionsPriorityLevel.SysDefinable011;
                    break;
                case "100":
                    data.Priority = P25ServiceOptionsPriorityLevel.Default;
                    break;
                case "101":
                    data.Priority = P25ServiceOptionsPriorityLevel.SysDefinable101;
                    break;
                case "110":
                    data.Priority = P25ServiceOptionsPriorityLevel.SysDefinable110;
                    break;
                case "111":
                    data.Priority = P25ServiceOptionsPriorityLevel.Highest;
                    break;
            }
            // The identifier is the high four bits of octet 3; the channel number is the twelve
            // bits after it, the low digit of octet 3 and all of octet 4.
            data.Identifier = Convert.ToInt32(message.octBIN3.Substring(0, 4), 2);
            data.Channel = Convert.ToInt32(message.oct3.Substring(1, 1) + message.oct4, 16);
            // Talkgroup is the 16 bits of octets 5 and 6, and radio ID the 24 bits of octets 7 to
            // 9; these two fields are what the duplicate check in DecodeMessage compares.
            data.TalkgroupID = Convert.ToInt32(message.oct5 + message.oct6, 16);
            data.RadioID = Convert.ToInt32(message.oct7 + message.oct8 + message.oct9, 16);
            return data;
        }
        /// <summary>
        /// The radio ID is the 24 bits of octets 7 to 9, and all three values built here are
        /// compared by the de-registration duplicate check.
        /// </summary>
        private P25DeregistrationAcknowledge HandleDeregistrationAcknowledge(P25Message message)
        {
            // The WACN is kept as the hex text of octets 3 and 4 plus the first digit of octet 5.
            // The System ID is the hex of the remaining digit of octet 5 and octet 6.
            return new P25DeregistrationAcknowledge() { WACNID = message.oct3 + message.oct4 + message.oct5.Substring(0, 1), SystemID = Convert.ToInt32(message.oct5.Substring(1, 1) + message.oct6, 16), RadioID = Convert.ToInt32(message.oct7 + message.oct8 + message.oct9, 16) };
        }
        /// <summary>
        /// Maps an identifier ID to base frequency, spacing and offset. Identifier updates fill or
        /// overwrite it and GetFrequency reads it, so a grant only resolves to a frequency after
        /// its identifier's update has been decoded.
        /// </summary>
        public P25FrequencyIdentifiers ChannelIdentifiers { get; set; }
        public int SystemID { get; set; }
        public string SystemWACN { get; set; }
        /// <summary>
        /// Each message kind with duplicate suppression keeps its last accepted data and the time
        /// it was decoded; a pair is replaced only when a message is not rejected.
        /// </summary>
        private P25GroupVoiceChannelGrantSingleBlock _LastGroupVoiceChannelGrantSingleBlock { get; set; }
        private DateTime _LastGroupVoiceChannelGrantSingleBlockTimestamp { get; set; }
        private P25GroupAffiliationResponse _LastGroupAffiliation { get; set; }
        private DateTime _LastGroupAffiliationTimestamp { get; set; }
        private P25DeregistrationAcknowledge _LastDeregistration { get; set; }
        private DateTime _LastDeregistrationTimestamp { get; set; }
        /// <summary>
        /// Starts with an empty identifier table, so GetFrequency throws until an identifier update
        /// has been decoded.
        /// </summary>
        public P25Decode()
        {
            this.ChannelIdentifiers = new P25FrequencyIdentifiers();
        }
        /// <summary>
        /// Raw message string, retrieve like: string rawmessage = System.Text.Encoding.ASCII.GetString(ReadBuffer, 0, ByteCnt).Trim();
        /// </summary>
        /// <param name="rawmessage"></param>
        public P25Return DecodeMessage(string rawmessage, bool StopDuplicates = true, bool WarnOnProtection = false)
        {
            // Utilities.getP25Message turns the raw text into hex digits, and the twelve
            // two-character slices become octets 0 to 11. The string must hold at least 24
            // characters, or Substring throws ArgumentOutOfRangeException.
            string message = Utilities.getP25Message(rawmessage);
            return DecodeMessage(message.Substring(0, 2), message.Substring(2, 2), message.Substring(4, 2), message.Substring(6, 2), message.Substring(8, 2), message.Substring(10, 2), message.Substring(12, 2), message.Substring(14, 2), message.Substring(16, 2), message.Substring(18, 2), message.Substring(20, 2), message.Substring(22, 2), StopDuplicates, WarnOnProtection);
        }
        public P25Return DecodeMessage(string oct0, string oct1, string oct2, string oct3, string oct4, string oct5, string oct6, string oct7, string oct8, string oct9, string oct10, string oct11, bool StopDuplicates = true, bool WarnOnProtection = false)
        {
            return DecodeMessage(new P25Message(oct0, oct1, oct2, oct3, oct4, oct5, oct6, oct7, oct8, oct9, oct10, oct11), StopDuplicates, WarnOnProtection);
        }
        public P25Return DecodeMessage(P25Message message, bool StopDuplicates = true, bool WarnOnProtection = false)
        {
            // The common fields are filled first, so even a message that matches no case returns
            // its original message, time, manufacturer and opcode, with MessageType Unknown.
            P25Return mess = new P25Return();
            mess.OriginalMessage = message;
            mess.TimeStamp = DateTime.Now;
            mess.ManufacturerID = message.ManufacturerID;
            mess.opCode = message.opCode;
            mess.ProtectedTrunking = message.ProtectedTrunking;
            mess.MessageType = P25ReturnType.Unknown;
            // Protected messages are never decoded: with WarnOnProtection they throw, and
            // otherwise they return as Unknown.
            if (message.ProtectedTrunking == true)
            {
                if (WarnOnProtection == true)
                {
                    throw new P25ProtectedMessage();
                }
            }
            else
            {
                // The opcode is compared as six-digit binary text; most cases also require
                // manufacturer ID 0, and anything else falls through as Unknown.
                switch (message.opCode)
                {
                    case "000000": //Group Voice Channel Grant
                        if (message.ManufacturerID == 0)
                        {
                            mess.MessageType = P25ReturnType.GroupVoiceChannelGrant;
                            mess.dataGroupVoiceChannelGrant = this.HandleGroupVoiceChannelGrantSingleBlock(message);
                            // The check only runs once an earlier grant has been stored, and it
                            // needs the same talkgroup and radio within one second of the stored
                            // timestamp.
                            if (StopDuplicates == true && this._LastGroupVoiceChannelGrantSingleBlock != null)
                            {
                                P25GroupVoiceChannelGrantSingleBlock vcg = mess.dataGroupVoiceChannelGrant;
                                bool same = false;
                                // Any exception inside the comparison is swallowed and leaves same
                                // false, so the message is accepted.
                                try { if (this._LastGroupVoiceChannelGrantSingleBlock != null && mess.TimeStamp <= this._LastGroupVoiceChannelGrantSingleBlockTimestamp.AddSeconds(1) && vcg.TalkgroupID == this._LastGroupVoiceChannelGrantSingleBlock.TalkgroupID && vcg.RadioID == this._LastGroupVoiceChannelGrantSingleBlock.RadioID) { same = true; } } catch { }
                                if (same == true)
                                {
                                    // Throwing skips the two assignments below, so the stored
                                    // timestamp stays at the first accepted copy. With copies at 0
                                    // s, 0.6 s and 1.2 s, the second is rejected and the third is
                                    // accepted, because it is compared against 0 s.
                                    throw new P25DuplicateDetected("Duplate Group Voice Channel Grant (Single Block)");
                                }
                            }
                            // The grant is recorded even when StopDuplicates is false, so a later
                            // call with the check on compares against current data.
                            this._LastGroupVoiceChannelGrantSingleBlock = mess.dataGroupVoiceChannelGrant;
                            this._LastGroupVoiceChannelGrantSingleBlockTimestamp = mess.TimeStamp;
                        }
                        else if (message.ManufacturerID == 0x90)
                        {
                            // Manufacturer 0x90 reuses opcode 000000 for a patch message of four
                            // 16-bit group IDs, which has no duplicate check.
                            mess.MessageType = P25ReturnType.MotorolaPatch;
                            mess.dataMotorolaPatch = this.HandleMotorolaPatch(message);
                        }
                        break;
                    case "000010": //Group Voice Channel Grant Update
                        if (message.ManufacturerID == 0)
                        {
                            mess.MessageType = P25ReturnType.GroupVoiceChannelGrantUpdate;
                            mess.dataGroupVoiceChannelGrantUpdate = this.HandleGroupVoiceChannelGrantUpdate(message);
                        }
                        break;
                    case "101000": //Group Affiliation Response
                        //00/02-    10 13    00 90 11    00 02 43    81 80 02    3D 73 A1    12 7D E2    4A 02 03
                        if (message.ManufacturerID == 0)
                        {
                            mess.MessageType = P25ReturnType.GroupAffiliationResponse;
                            mess.dataGroupAffiliationResponse = this.HandleGroupAffiliationResponse(message);
                            if (StopDuplicates == true && this._LastGroupAffiliation != null)
                            {
                                P25GroupAffiliationResponse affiliation = mess.dataGroupAffiliationResponse;
                                bool same = false;
                                // An affiliation counts as a duplicate only when all five decoded
                                // fields match the stored one within one second.
                                try { if (this._LastGroupAffiliation != null && mess.TimeStamp <= this._LastGroupAffiliationTimestamp.AddSeconds(1) && affiliation.AnnouncementTalkgroupID == this._LastGroupAffiliation.AnnouncementTalkgroupID && affiliation.TalkgroupID == this._LastGroupAffiliation.TalkgroupID && affiliation.GroupAffiliationValue == this._LastGroupAffiliation.GroupAffiliationValue && affiliation.LocalOrGlobal == this._LastGroupAffiliation.LocalOrGlobal && affiliation.RadioID == this._LastGroupAffiliation.RadioID) { same = true; } } catch { }
                                if (same == true)
                                {
                                    throw new P25DuplicateDetected("Duplate Group Affiliation Response");
                                }
                            }
                            this._LastGroupAffiliation = mess.dataGroupAffiliationResponse;
                            this._LastGroupAffiliationTimestamp = mess.TimeStamp;
                        }
                        break;
                    case "101100": //Unit Registration Response
                        if (message.ManufacturerID == 0)
                        {
                            mess.MessageType = P25ReturnType.UnitRegistrationResponse;
                            mess.dataUnitRegistrationResponse = this.HandleUnitRegistrationResponse(message);
                        }
                        break;
                    case "101111": //De-Registration Acknowledge
                        if (message.ManufacturerID == 0)
                        {
                            mess.MessageType = P25ReturnType.DeregistrationAcknowledge;
                            mess.dataDeregistrationAcknowledge = this.HandleDeregistrationAcknowledge(message);
                            if (StopDuplicates == true && this._LastDeregistration != null)
                            {
                                P25DeregistrationAcknowledge deregistration = mess.dataDeregistrationAcknowledge;
                                bool same = false;
                                // Radio ID, System ID and WACN text must all match, and the WACN
                                // is compared as a string, so the case of its hex digits matters.
                                try { if (this._LastDeregistration != null && mess.TimeStamp <= this._LastDeregistrationTimestamp.AddSeconds(1) && deregistration.RadioID == this._LastDeregistration.RadioID && deregistration.SystemID == this._LastDeregistration.SystemID && deregistration.WACNID == this._LastDeregistration.WACNID) { same = true; } } catch { }
                                if (same == true)
                                {
                                    throw new P25DuplicateDetected("Duplate De-Registration Acknowledge");
                                }
                            }
                            this._LastDeregistration = mess.dataDeregistrationAcknowledge;
                            this._LastDeregistrationTimestamp = mess.TimeStamp;
                        }
                        break;
                    case "111101": //Identifier Update TDMA VHF UHF Bands
                        if (message.ManufacturerID == 0)
                        {
                            // The update is fully decoded before the table is touched, so a
                            // conversion failure leaves ChannelIdentifiers unchanged.
                            P25IdentifierUpdate ch = HandleIdentifierUpdate(message);
                            mess.MessageType = P25ReturnType.IdentifierUpdate;
                            mess.dataIdentifierUpdate = ch;
                            // A repeated identifier ID overwrites the earlier entry, so the newest
                            // plan wins; only base, spacing and offset are stored, not bandwidth.
                            if (ChannelIdentifiers.Keys.Contains(mess.dataIdentifierUpdate.IdentifierID))
                            {
                                ChannelIdentifiers[mess.dataIdentifierUpdate.IdentifierID] = new P25FrequencyIdentifier(ch.BaseFrequency, ch.ChannelSpacing, ch.TransmitOffset);
                            }
                            else
                            {
                                ChannelIdentifiers.Add(mess.dataIdentifierUpdate.IdentifierID, new P25FrequencyIdentifier(ch.BaseFrequency, ch.ChannelSpacing, ch.TransmitOffset));
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            // Return data as class:Return, data includes message and output data
            return mess;
        }
        /// <summary>
        /// Returns base + channel × spacing from the stored entry; with base 5.0, spacing 0.0125
        /// and channel 40 the result is 5.5. It throws P25NoChannelIdentifiers when the table is
        /// null, empty or lacks the ID, which happens when a grant arrives before its identifier
        /// update.
        /// </summary>
        public double GetFrequency(int IdentifierID, int ChannelID)
        {
            if (this.ChannelIdentifiers == null || this.ChannelIdentifiers.Count == 0 || (!this.ChannelIdentifiers.Keys.Contains(IdentifierID)))
            {
                throw new P25NoChannelIdentifiers();
            }
            else
            {
                var Identifier = this.ChannelIdentifiers.First(f => f.Key == IdentifierID);
                return Identifier.Value.BaseFrequency + (ChannelID * Identifier.Value.ChannelSpacing);
            }
        }
        /// <summary>
        /// Has the same lookup and exceptions as GetFrequency, then passes the number to
        /// Utilities.getFrequencyString to be formatted.
        /// </summary>
        public string GetFrequencyString(int IdentifierID, int ChannelID)
        {
            return Utilities.getFrequencyString(this.GetFrequency(IdentifierID, ChannelID));
        }
        /// <summary>
        /// Reads the response code from bits 2 and 3 of octet 2, then the IDs from octets 2 to 9;
        /// each of the four two-bit codes has a case.
        /// </summary>
        private P25UnitRegistrationResponse HandleUnitRegistrationResponse(P25Message message)
        {
            P25UnitRegistrationResponse response = new P25UnitRegistrationResponse();
            switch (message.octBIN2.Substring(2, 2))
            {
                case "00": response.RegistrationValue = P25UnitRegistrationValue.Accept; break;
                case "01": response.RegistrationValue = P25UnitRegistrationValue.Fail; break;
                case "10": response.RegistrationValue = P25UnitRegistrationValue.Deny; break;
                case "11": response.RegistrationValue = P25UnitRegistrationValue.Refused; break;
            }
            // The System ID is the hex of the second digit of octet 2 and all of octet 3.
            response.SystemID = Convert.ToInt32(message.oct2.Substring(1, 1) + message.oct3, 16);
            // Radio ID is octets 4 to 6 and source address is octets 7 to 9, each read as 24 bits.
            response.RadioID = Convert.ToInt32(message.oct4 + message.oct5 + message.oct6, 16);
            response.SourceAddress = Convert.ToInt32(message.oct7 + message.oct8 + message.oct9, 16);
            return response;
        }
        private P25MotorolaPatch HandleMotorolaPatch(P25Message message)
        {
            // Four 16-bit values are read from octets 2 to 9 in pairs; hex "0123", for example,
            // gives 291.
            return new P25MotorolaPatch() { SupergroupID = Convert.ToInt32(message.oct2 + message.oct3, 16), TalkgroupID1 = Convert.ToInt32(message.oct4 + message.oct5, 16), TalkgroupID2 = Convert.ToInt32(message.oct6 + message.oct7, 16), TalkgroupID3 = Convert.ToInt32(message.oct8 + message.oct9, 16) };
        }
        private P25GroupVoiceChannelGrantUpdate HandleGroupVoiceChannelGrantUpdate(P25Message message)
        {
            // Each of the two grants carries its own identifier, taken from the high four bits of
            // octet 2 or octet 6; the twelve bits after it are the channel.
            return new P25GroupVoiceChannelGrantUpdate() { Identifier1 = Convert.ToInt32(message.octBIN2.Substring(0, 4), 2), Channel1 = Convert.ToInt32(message.oct2.Substring(1, 1) + message.oct3, 16), TalkgroupID1 = Convert.ToInt32(message.oct4 + message.oct5, 16), Identifier2 = Convert.ToInt32(message.octBIN6.Substring(0, 4), 2), Channel2 = Convert.ToInt32(message.oct6.Substring(1, 1) + message.oct7, 16), TalkgroupID2 = Convert.ToInt32(message.oct8 + message.oct9, 16) };
        }
        /// <summary>
        /// Reads the scope bit and the result code from octet 2 and three IDs from octets 3 to 9;
        /// bits 1 to 5 of octet 2 are not read.
        /// </summary>
        private P25GroupAffiliationResponse HandleGroupAffiliationResponse(P25Message message)
        {
            P25GroupAffiliationResponse data = new P25GroupAffiliationResponse();
            // Bit 0 of octet 2 maps "0" to enum value 0 and "1" to value 1.
            data.LocalOrGlobal = (P25GroupAffiliationType)(message.octBIN2.Substring(0, 1) == "0" ? 0 : 1);
            switch (message.octBIN2.Substring(6, 2))
            {
                case "00": data.GroupAffiliationValue = P25GroupAffiliationValue.Accept; break;
                case "01": data.GroupAffiliationValue = P25GroupAffiliationValue.Fail; break;
                case "10": data.GroupAffiliationValue = P25GroupAffiliationValue.Deny; break;
                case "11": data.GroupAffiliationValue = P25GroupAffiliationValue.Refused; break;
            }
            data.AnnouncementTalkgroupID = Convert.ToInt32(message.oct3 + message.oct4, 16);
            data.TalkgroupID = Convert.ToInt32(message.oct5 + message.oct6, 16);
            data.RadioID = Convert.ToInt32(message.oct7 + message.oct8 + message.oct9, 16);
            return data;
        }
    }
    /// <summary>
    /// Exception for messages that cannot be decoded; the parameterless form supplies a fixed
    /// message, and the protected constructor lets serialization rebuild it.
    /// </summary>
    public class P25InvalidMessage : Exception
    {
        public P25InvalidMessage()
            : base("Invalid P25 Message!")
        {
        }
        public P25InvalidMessage(string message)
            : base(message)
        {
        }
        public P25InvalidMessage(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        protected P25InvalidMessage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
    /// <summary>
    /// Holds a decoded de-registration acknowledgement; WACNID stays hex text because it is five
    /// digits sliced from the message, not a parsed number.
    /// </summary>
    public class P25DeregistrationAcknowledge
    {
        public string WACNID { get; set; }
        public int SystemID { get; set; }
        public int RadioID { get; set; }
    }
}
