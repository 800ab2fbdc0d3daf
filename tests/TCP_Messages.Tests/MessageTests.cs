/*
 * Round-trip tests for the message classes. Each test builds a message, serialises it, and checks
 * the block length and the type tag read back through MessageType_SC. It then decodes the block
 * with an empty instance and compares the fields. Helpers build shared inputs: a movement with a
 * chosen name, a finger table taken from the class's own generator, and client-to-server users.
 * Further tests cover the edge cases: text cut to its fixed width, a null text, a binary finger
 * without bytes, and a one-user list that yields no block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DeviceConnections;
using TCP_Messages.ClientToServerMessages;
using TCP_Messages.ServerToClientMessages;
using Xunit;

namespace TCP_Messages.Tests
{
    public class MessageTests
    {
        /// <summary>
        /// Reads the type from the block alone, so a test checks the tag apart from the class that
        /// later decodes the same block.
        /// </summary>
        private static MessagesTypes_SC TypeOf(byte[] block)
        {
            return new MessageType_SC().GetMessageType(block);
        }

        private static OnlineMoviments_SC OnlineMovement(string name)
        {
            return new OnlineMoviments_SC("2026-12-14 19:00:00", "9", name, "Employee", "Gate 2", "Turnstile", "Entry", "Finger 98%", 4, 7);
        }

        /// <summary>
        /// Lists the fields in the same order as the constructor's arguments, so one Assert.Equal
        /// compares a whole decoded message against the values passed in.
        /// </summary>
        private static object[] Fields(OnlineMoviments_SC m)
        {
            return new object[] { m.Data, m.Number, m.Name, m.MovementType, m.NameTerminal, m.NameDoor, m.Exit_entry, m.Information, m.IdMovimentType, m.IdDoor };
        }

        [Fact]
        public void OnlineMovementRoundTrips()
        {
            byte[] block = OnlineMovement("Ann").GetByteListFromObject();
            OnlineMoviments_SC back = new OnlineMoviments_SC().GetObjectFromBytes(block);

            // Pins the whole layout: widening, narrowing or adding a field changes 244 and fails
            // here first.
            Assert.Equal(244, block.Length);
            Assert.Equal(MessagesTypes_SC.MovimentsOnline, TypeOf(block));
            Assert.Equal(MessagesTypes_SC.MovimentsOnline, back.MessageType);
            Assert.Equal(new object[] { "2026-12-14 19:00:00", "9", "Ann", "Employee", "Gate 2", "Turnstile", "Entry", "Finger 98%", 4, 7 },
                Fields(back));

            // A missing text goes out empty and leaves the other fields intact.
            OnlineMoviments_SC noName = new OnlineMoviments_SC().GetObjectFromBytes(OnlineMovement(null).GetByteListFromObject());
            Assert.Equal(new object[] { "2026-12-14 19:00:00", "9", "", "Employee", "Gate 2", "Turnstile", "Entry", "Finger 98%", 4, 7 },
                Fields(noName));
        }

        [Fact]
        public void OfflineMovementRoundTrips()
        {
            byte[] block = new OfflineMoviments_SC(9, 4, 1, -1, "2026-12-14 19:00:00", true).GetByteListFromObject();
            OfflineMoviments_SC back = new OfflineMoviments_SC().GetObjectFromBytes(block);

            // Asserting the length pins the offline movement layout, just as 244 does for the
            // online one.
            Assert.Equal(52, block.Length);
            Assert.Equal(MessagesTypes_SC.MovimentsOffLine, TypeOf(block));
            Assert.Equal(MessagesTypes_SC.MovimentsOffLine, back.MessageType);
            // WorkCode -1 checks that a negative int survives the trip unchanged.
            Assert.Equal(new[] { 9, 4, 1, -1 }, new[] { back.EnrollNumber, back.VerifyMode, back.ModeInOUT, back.WorkCode });
            Assert.Equal("2026-12-14 19:00:00", back.Date);
            Assert.True(back.LastMoviment);
        }

        [Fact]
        public void TextLongerThanItsWidthIsCut()
        {
            // The string is longer than DATA_MOVIMENTS_SIZE, so only its first DATA_MOVIMENTS_SIZE
            // characters should come back.
            string date = "2026-12-14 19:00:00.1234567+00:00";
            byte[] block = new OfflineMoviments_SC(9, 4, 1, -1, date, false).GetByteListFromObject();

            // Substring throws if the width ever exceeds this string's length, so the sample must
            // stay longer than the width.
            Assert.Equal(date.Substring(0, Sizes_SC.DATA_MOVIMENTS_SIZE), new OfflineMoviments_SC().GetObjectFromBytes(block).Date);
        }

        // Reaches the protected GenerateFingerTable, so the test uses the columns the class reads.
        private class FingerTable : UsersOnTerminal_SC
        {
            /// <summary>
            /// Exposes the generated table, so rows are added with the same column order and types
            /// that the class reads back.
            /// </summary>
            public DataTable Make() { return GenerateFingerTable(); }
        }

        private static DataTable Fingers()
        {
            DataTable fingers = new FingerTable().Make();
            // Values go in by position in the generated column order; the test later reads them
            // back as fingerId, tmpData, tmpLength and tmpDataBytes, and 9 and 7 match the text
            // templates' lengths.
            fingers.Rows.Add(3, "TPL-THREE", 9, new byte[] { 1, 2, 3 });
            fingers.Rows.Add(6, "TPL-SIX", 7, new byte[] { 4, 5 });
            return fingers;
        }

        /// <summary>
        /// Runs once with Standard, where templates travel as text, and once with IDFlex, where
        /// they travel as bytes; every other field must come back the same in both runs.
        /// </summary>
        [Theory]
        [InlineData(DeviceConnection.DevicesType.Standard)]
        [InlineData(DeviceConnection.DevicesType.IDFlex)]
        public void UserOnTerminalRoundTrips(DeviceConnection.DevicesType devType)
        {
            byte[] block = new UsersOnTerminal_SC(9, "Ann", "1234", 2, true, "55667788", Fingers(), true, 31)
                .GetByteListFromObject(devType);
            UsersOnTerminal_SC back = new UsersOnTerminal_SC().GetObjectFromBytes(block);

            // The same length is asserted for both device types, so switching between text and
            // byte templates must not change the block size.
            Assert.Equal(48424, block.Length);
            Assert.Equal(MessagesTypes_SC.UserOnTerminal, TypeOf(block));
            Assert.Equal(MessagesTypes_SC.UserOnTerminal, back.MessageType);
            Assert.Equal(new object[] { 9, "Ann", "1234", 2, true, "55667788", true, 31 },
                new object[] { back.EnrollNumber, back.Name, back.Password, back.Privilege, back.Enabled, back.Card, back.LastUser, back.RfidCustomID });
            // Decoding yields FINGERS_USER_SIZE rows even though only two were sent, and only the
            // first two are checked.
            Assert.Equal(Sizes_SC.FINGERS_USER_SIZE, back.Fingers.Rows.Count);
            DataRow first = back.Fingers.Rows[0], second = back.Fingers.Rows[1];
            Assert.Equal(new[] { 3, 9, 6, 7 }, new[] { (int)first["fingerId"], (int)first["tmpLength"], (int)second["fingerId"], (int)second["tmpLength"] });
            // Only the template form that matches the device type is compared; the other column is
            // not checked.
            if (devType == DeviceConnection.DevicesType.Standard)
            {
                Assert.Equal("TPL-THREE", first["tmpData"]);
                Assert.Equal("TPL-SIX", second["tmpData"]);
            }
            else
            {
                // Byte templates come back padded with zeros, so each check covers the sent bytes
                // plus one zero after them.
                Assert.Equal(new byte[] { 1, 2, 3, 0 }, ((byte[])first["tmpDataBytes"]).Take(4));
                Assert.Equal(new byte[] { 4, 5, 0 }, ((byte[])second["tmpDataBytes"]).Take(3));
            }
        }

        [Fact]
        public void BinaryFingerWithoutBytesGoesOutAsZeroTemplate()
        {
            DataTable fingers = Fingers();
            // Clearing the first finger's byte template exercises the IDFlex path for a row that
            // has no bytes.
            fingers.Rows[0]["tmpDataBytes"] = DBNull.Value;
            byte[] block = new UsersOnTerminal_SC(9, "Ann", "1234", 2, true, "55667788", fingers, true, 31)
                .GetByteListFromObject(DeviceConnection.DevicesType.IDFlex);

            Assert.NotNull(block);
            // A zero-filled array of TEMPLATE_DATA_USER_SIZE bytes comes back in place of the
            // missing template, and serialising does not return null.
            Assert.Equal(new byte[Sizes_SC.TEMPLATE_DATA_USER_SIZE],
                new UsersOnTerminal_SC().GetObjectFromBytes(block).Fingers.Rows[0]["tmpDataBytes"]);
        }

        [Fact]
        public void UserSavedInTerminalRoundTrips()
        {
            byte[] block = new UserSavedInTerminal_SC(12, 9, true, true).GetByteListFromObject();
            UserSavedInTerminal_SC back = new UserSavedInTerminal_SC().GetObjectFromBytes(block);

            Assert.Equal(20, block.Length);
            Assert.Equal(MessagesTypes_SC.UserSavedInTerminal, TypeOf(block));
            Assert.Equal(new object[] { 12, 9, true, true }, new object[] { back.DeviceID, back.EnrollNumber, back.isSavedOK, back.isCommandComplete });
        }

        [Fact]
        public void UserTimezoneStatusRoundTrips()
        {
            byte[] block = new UserTimezoneStatus_SC(12, 3, 9, true).GetByteListFromObject();
            UserTimezoneStatus_SC back = new UserTimezoneStatus_SC().GetObjectFromBytes(block);

            Assert.Equal(20, block.Length);
            Assert.Equal(MessagesTypes_SC.UserTimezoneStatus, TypeOf(block));
            Assert.Equal(MessagesTypes_SC.UserTimezoneStatus, back.MessageType);
            // The constructor received 12, 3, 9, true, so this pins which argument becomes
            // DeviceId, TimezoneId, Employee and Status.
            Assert.Equal(new object[] { 12, 3, 9, true }, new object[] { back.DeviceId, back.TimezoneId, back.Employee, back.Status });
        }

        private static UnmanagedUser User(int enrollNumber)
        {
            // Every field except the enroll number is fixed, so the two users in a list differ
            // only by that number.
            return new UnmanagedUser { deviceId = 12, enrollNumber = enrollNumber, hasCard = true, hasFingerPrint = true, hasAccess = true, previlege = 2, doorsInBio = 3 };
        }

        [Fact]
        public void SendUsersRoundTrips()
        {
            SendUsersMessage_CS message = new SendUsersMessage_CS { UsersList = new List<UnmanagedUser> { User(9), User(10) } };
            byte[] block = message.GetByteListFromObject();
            SendUsersMessage_CS back = new SendUsersMessage_CS().GetObjectFromBytes(block);

            // The expected length holds for exactly two users.
            Assert.Equal(76, block.Length);
            Assert.Equal(MessagesTypes_CS.SendUsersMessage, back.MessageType);
            // The lists are compared element by element, in order.
            Assert.Equal(message.UsersList, back.UsersList);
        }

        [Fact]
        public void SendUsersNeedsExactlyUsersSendUsers()
        {
            SendUsersMessage_CS message = new SendUsersMessage_CS { UsersList = new List<UnmanagedUser> { User(9) } };

            // A one-user list makes GetByteListFromObject return null instead of a block, so its
            // callers must handle null.
            Assert.Null(message.GetByteListFromObject());
        }
    }
}
