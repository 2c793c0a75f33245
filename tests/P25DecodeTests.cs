/*
 * Checks P25Decode against hand-built 12-octet messages written as 24 hex digits. Octet 0 carries
 * the protected flag and the opcode, octet 1 the manufacturer, and the rest the fields each test
 * asserts. The decoder keeps state between calls: identifier updates build the channel plan that
 * frequency lookups need, and a message repeated on the same decoder is rejected. Most tests
 * therefore use a fresh decoder, and those that need state first decode an identifier update or
 * feed the same decoder twice.
 */
using System;
using System.Globalization;
using CCDecodeP25;
using Xunit;

namespace CCDecodeP25.Tests
{
    public class P25DecodeTests
    {
        /// <summary>
        /// Octet 84 yields emergency set, not protected and default priority. 0x100A gives
        /// identifier 1 and channel 10, 0x012C gives talkgroup 300, and 0x0F4240 gives radio
        /// 1000000.
        /// </summary>
        private const string Grant = "000084100A012C0F42400000";
        /// <summary>
        /// Describes identifier 1 with base 851.0125, spacing 0.0125, offset -45 and bandwidth
        /// 0.0125.
        /// </summary>
        private const string IdentifierUpdate = "3D001502D0640A2515840000";

        [Fact]
        public void GroupVoiceChannelGrantTakesItsIdentifierFromOctet3()
        {
            P25Decode decoder = new P25Decode();
            decoder.DecodeMessage(IdentifierUpdate);
            P25Return result = decoder.DecodeMessage(Grant);
            Assert.Equal(P25ReturnType.GroupVoiceChannelGrant, result.MessageType);
            P25GroupVoiceChannelGrantSingleBlock grant = result.dataGroupVoiceChannelGrant;
            Assert.True(grant.IsEmergency);
            Assert.False(grant.IsProtected);
            Assert.Equal(P25ServiceOptionsPriorityLevel.Default, grant.Priority);
            // The talkgroup's low octet (2C) has another high nibble than octet 3 (10).
            Assert.Equal(1, grant.Identifier);
            Assert.Equal(10, grant.Channel);
            Assert.Equal(300, grant.TalkgroupID);
            Assert.Equal(1000000, grant.RadioID);
            // 851.0125 + 10 × 0.0125 = 851.1375, printed with five decimals.
            Assert.Equal("851.13750", decoder.GetFrequencyString(grant.Identifier, grant.Channel));
        }

        [Fact]
        public void MotorolaPatch()
        {
            // Octet 1 (90) selects the manufacturer. The 16-bit fields 0101, 00C8, 00C9 and 0000
            // give supergroup 257 and talkgroups 200, 201 and 0.
            P25Return result = new P25Decode().DecodeMessage("0090010100C800C900000000");
            Assert.Equal(P25ReturnType.MotorolaPatch, result.MessageType);
            Assert.Equal(257, result.dataMotorolaPatch.SupergroupID);
            Assert.Equal(200, result.dataMotorolaPatch.TalkgroupID1);
            Assert.Equal(201, result.dataMotorolaPatch.TalkgroupID2);
            Assert.Equal(0, result.dataMotorolaPatch.TalkgroupID3);
        }

        [Fact]
        public void GroupVoiceChannelGrantUpdate()
        {
            // Two identifier/channel/talkgroup triples: 10 0A 01 2C gives 1, 10, 300, and 20 14 01
            // 2D gives 2, 20, 301.
            P25GroupVoiceChannelGrantUpdate update = new P25Decode().DecodeMessage("0200100A012C2014012D0000").dataGroupVoiceChannelGrantUpdate;
            Assert.Equal(new[] { 1, 10, 300, 2, 20, 301 }, new[] { update.Identifier1, update.Channel1, update.TalkgroupID1, update.Identifier2, update.Channel2, update.TalkgroupID2 });
        }

        [Fact]
        public void GroupAffiliationResponse()
        {
            P25Return result = new P25Decode().DecodeMessage("2800810064012C0F42400000");
            Assert.Equal(P25ReturnType.GroupAffiliationResponse, result.MessageType);
            P25GroupAffiliationResponse response = result.dataGroupAffiliationResponse;
            Assert.Equal(P25GroupAffiliationType.Global, response.LocalOrGlobal);
            Assert.Equal(P25GroupAffiliationValue.Fail, response.GroupAffiliationValue);
            Assert.Equal(100, response.AnnouncementTalkgroupID);
            Assert.Equal(300, response.TalkgroupID);
            Assert.Equal(1000000, response.RadioID);
        }

        [Fact]
        public void UnitRegistrationResponse()
        {
            // The 2A octet and the low nibble of 21 form system 0x12A. The two 24-bit fields that
            // follow are the radio and the source address.
            P25Return result = new P25Decode().DecodeMessage("2C00212A0F42400F42410000");
            Assert.Equal(P25ReturnType.UnitRegistrationResponse, result.MessageType);
            P25UnitRegistrationResponse response = result.dataUnitRegistrationResponse;
            Assert.Equal(P25UnitRegistrationValue.Deny, response.RegistrationValue);
            Assert.Equal(0x12A, response.SystemID);
            Assert.Equal(1000000, response.RadioID);
            Assert.Equal(1000001, response.SourceAddress);
        }

        [Fact]
        public void DeregistrationAcknowledge()
        {
            // The 20 bits BEE00 come back as a hex string for the WACN, and the next 12 bits, 1AB,
            // come back as the system number.
            P25Return result = new P25Decode().DecodeMessage("2F0000BEE001AB0F42400000");
            Assert.Equal(P25ReturnType.DeregistrationAcknowledge, result.MessageType);
            Assert.Equal("BEE00", result.dataDeregistrationAcknowledge.WACNID);
            Assert.Equal(0x1AB, result.dataDeregistrationAcknowledge.SystemID);
            Assert.Equal(1000000, result.dataDeregistrationAcknowledge.RadioID);
        }

        [Fact]
        public void IdentifierUpdateLearnsTheChannelPlan()
        {
            P25Decode decoder = new P25Decode();
            P25Return result = decoder.DecodeMessage(IdentifierUpdate);
            Assert.Equal(P25ReturnType.IdentifierUpdate, result.MessageType);
            P25IdentifierUpdate update = result.dataIdentifierUpdate;
            Assert.Equal(1, update.IdentifierID);
            Assert.Equal(851.0125, update.BaseFrequency, 6);
            Assert.Equal(0.0125, update.ChannelSpacing, 6);
            Assert.Equal(-45.0, update.TransmitOffset, 6);
            Assert.Equal(0.0125, update.Bandwidth, 6);
            Assert.Equal("851.13750", decoder.GetFrequencyString(1, 10));
            // The string must use a dot whatever the current culture, so the call is repeated
            // under a culture whose decimal separator is a comma.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            try
            {
                CultureInfo.CurrentCulture = comma;
                Assert.Equal("851.13750", decoder.GetFrequencyString(1, 10));
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave later tests running
                // under the comma culture.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData("3D001580506401C9C3800000", 5.0)]
        [InlineData("3D001500506401C9C3800000", -5.0)]
        public void IdentifierUpdateWiderLayoutTakesItsSignFromBit0OfOctet3(string raw, double offset)
        {
            // The two rows differ only in octet 3 (80 against 00), and that top bit alone turns
            // the 5 MHz offset from plus to minus.
            P25IdentifierUpdate update = new P25Decode().DecodeMessage(raw).dataIdentifierUpdate;
            Assert.Equal(150.0, update.BaseFrequency, 6);
            Assert.Equal(offset, update.TransmitOffset, 6);
        }

        [Fact]
        public void RawTextIsCheckedForAMessage()
        {
            P25Decode decoder = new P25Decode();
            Assert.Throws<P25InvalidMessage>(() => decoder.DecodeMessage("no message here"));
            // The last octet is not hex, so the whole message is rejected.
            Assert.Throws<P25InvalidMessage>(() => decoder.DecodeMessage("3D001502D0640A25158400ZZ"));
            // A leading timestamp and spaces between octets do not stop the message from being
            // found.
            P25Return result = decoder.DecodeMessage("12:00:01: 3D 00 15 02 D0 64 0A 25 15 84 00 00");
            Assert.Equal(P25ReturnType.IdentifierUpdate, result.MessageType);
        }

        [Fact]
        public void GetFrequencyNeedsAnIdentifierUpdateForThatIdentifier()
        {
            P25Decode decoder = new P25Decode();
            // With no identifier update there is no plan at all. After identifier 1 is learned,
            // identifier 2 still fails.
            Assert.Throws<P25NoChannelIdentifiers>(() => decoder.GetFrequency(1, 10));
            decoder.DecodeMessage(IdentifierUpdate);
            Assert.Throws<P25NoChannelIdentifiers>(() => decoder.GetFrequency(2, 10));
        }

        [Theory]
        [InlineData(Grant)]
        [InlineData("2800810064012C0F42400000")]
        [InlineData("2F0000BEE001230F42400000")]
        public void RepeatWithinASecondIsDropped(string raw)
        {
            P25Decode decoder = new P25Decode();
            decoder.DecodeMessage(raw);
            // The same text twice, back to back on one decoder, is reported as a duplicate.
            Assert.Throws<P25DuplicateDetected>(() => decoder.DecodeMessage(raw));
        }

        [Fact]
        public void RepeatPassesWithoutStopDuplicatesOrFromAnotherRadio()
        {
            P25Decode decoder = new P25Decode();
            decoder.DecodeMessage(Grant);
            // Passing false skips the duplicate check.
            Assert.Equal(P25ReturnType.GroupVoiceChannelGrant, decoder.DecodeMessage(Grant, false).MessageType);
            // Only the radio changes (0F4241), which makes this a new message rather than a
            // repeat.
            Assert.Equal(1000001, decoder.DecodeMessage("000084100A012C0F42410000").dataGroupVoiceChannelGrant.RadioID);
        }

        [Fact]
        public void ProtectedMessageIsNotDecoded()
        {
            P25Decode decoder = new P25Decode();
            // 0x40 in octet 0 marks the message as protected. By default it comes back undecoded,
            // with no payload.
            P25Return result = decoder.DecodeMessage("400084100A012C0F42400000");
            Assert.True(result.ProtectedTrunking);
            Assert.Equal(P25ReturnType.Unknown, result.MessageType);
            Assert.Null(result.dataGroupVoiceChannelGrant);
            // The third argument makes the decoder throw instead of returning.
            Assert.Throws<P25ProtectedMessage>(() => decoder.DecodeMessage("400084100A012C0F42400000", true, true));
        }

        [Theory]
        [InlineData("00A484100A012C0F42400000", 0xA4, "000000")]
        [InlineData("3F001502D0640A2515840000", 0, "111111")]
        public void UnknownManufacturerOrOpcodeComesBackUnknown(string raw, int manufacturer, string opCode)
        {
            // Even when unrecognised, the manufacturer from octet 1 and the opcode as six binary
            // digits are still returned.
            P25Return result = new P25Decode().DecodeMessage(raw);
            Assert.Equal(P25ReturnType.Unknown, result.MessageType);
            Assert.Equal(manufacturer, result.ManufacturerID);
            Assert.Equal(opCode, result.opCode);
        }

        [Fact]
        public void SecondIdentifierUpdateReplacesThePlan()
        {
            P25Decode decoder = new P25Decode();
            decoder.DecodeMessage(IdentifierUpdate);
            decoder.DecodeMessage("3D001580506401C9C3800000");
            // Both updates are for identifier 1, so the second replaces the first; 150.0 + 10 ×
            // 0.0125 = 150.125.
            Assert.Single(decoder.ChannelIdentifiers);
            Assert.Equal("150.12500", decoder.GetFrequencyString(1, 10));
        }

        [Fact]
        public void NullOctetThrowsP25OctetIsNull()
        {
            // The overload taking twelve separate octet strings rejects a null octet with its own
            // exception.
            Assert.Throws<P25OctetIsNull>(() => new P25Decode().DecodeMessage("2F", "00", "00", "BE", "E0", "01", "23", null, "42", "40", "00", "00"));
        }
    }
}
