/*
 * Reads control channel messages from standard input until end of input, decodes each with one
 * shared P25Decode, and writes one text line per input line. The line starts with the message type
 * name. For seven handled types the switch appends the decoded fields, and any other type prints
 * only the name. Invalid-message, duplicate and missing channel plan exceptions are written in
 * place of that text or after it, while any other exception ends the program.
 */
using System;
using CCDecodeP25;

namespace Example
{
    /// <summary>
    /// Decodes one TSBK per line of standard input and prints one line for each.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // One decoder serves every line. A grant can then use a channel plan learned from an
            // earlier identifier update, and a repeat of an earlier line can be reported as a
            // duplicate.
            P25Decode decoder = new P25Decode();
            string input;
            while ((input = Console.ReadLine()) != null)
            {
                // Starts empty so that, if DecodeMessage itself throws, the catch prints only the
                // exception message.
                string line = "";
                try
                {
                    P25Return result = decoder.DecodeMessage(input);
                    line = result.MessageType.ToString();
                    switch (result.MessageType)
                    {
                        case P25ReturnType.IdentifierUpdate:
                            P25IdentifierUpdate id = result.dataIdentifierUpdate;
                            line += $" identifier {id.IdentifierID} base {id.BaseFrequency} spacing {id.ChannelSpacing} offset {id.TransmitOffset} bandwidth {id.Bandwidth}";
                            break;
                        case P25ReturnType.GroupVoiceChannelGrant:
                            P25GroupVoiceChannelGrantSingleBlock g = result.dataGroupVoiceChannelGrant;
                            line += $" emergency {g.IsEmergency} protected {g.IsProtected} {g.Duplex} {g.Mode} priority {g.Priority} identifier {g.Identifier} channel {g.Channel} talkgroup {g.TalkgroupID} radio {g.RadioID}";
                            // Appended after the other fields. If the frequency lookup throws one
                            // of the caught exceptions, the fields already built still reach the
                            // output.
                            line += " frequency " + decoder.GetFrequencyString(g.Identifier, g.Channel);
                            break;
                        case P25ReturnType.GroupVoiceChannelGrantUpdate:
                            P25GroupVoiceChannelGrantUpdate u = result.dataGroupVoiceChannelGrantUpdate;
                            line += $" identifier {u.Identifier1} channel {u.Channel1} talkgroup {u.TalkgroupID1} identifier {u.Identifier2} channel {u.Channel2} talkgroup {u.TalkgroupID2}";
                            break;
                        case P25ReturnType.MotorolaPatch:
                            P25MotorolaPatch p = result.dataMotorolaPatch;
                            line += $" supergroup {p.SupergroupID} talkgroups {p.TalkgroupID1} {p.TalkgroupID2} {p.TalkgroupID3}";
                            break;
                        case P25ReturnType.GroupAffiliationResponse:
                            P25GroupAffiliationResponse a = result.dataGroupAffiliationResponse;
                            line += $" {a.LocalOrGlobal} {a.GroupAffiliationValue} announcement {a.AnnouncementTalkgroupID} talkgroup {a.TalkgroupID} radio {a.RadioID}";
                            break;
                        case P25ReturnType.UnitRegistrationResponse:
                            P25UnitRegistrationResponse r = result.dataUnitRegistrationResponse;
                            line += $" {r.RegistrationValue} system {r.SystemID} radio {r.RadioID} source {r.SourceAddress}";
                            break;
                        case P25ReturnType.DeregistrationAcknowledge:
                            P25DeregistrationAcknowledge d = result.dataDeregistrationAcknowledge;
                            line += $" wacn {d.WACNID} system {d.SystemID} radio {d.RadioID}";
                            break;
                    }
                }
                catch (Exception e) when (e is P25InvalidMessage || e is P25DuplicateDetected || e is P25NoChannelIdentifiers)
                {
                    // Trim drops the leading space when nothing was built before the exception.
                    line = (line + " " + e.Message).Trim();
                }
                Console.WriteLine(line);
            }
        }
    }
}
