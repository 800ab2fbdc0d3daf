/*
 * Serialises an online movement and a user-saved reply into raw blocks, then decodes each one from
 * its bytes alone. The type tag read from a block picks the switch case, and a new empty instance
 * of the matching class rebuilds the object whose fields are printed.
 */
using System;
using System.Collections.Generic;
using TCP_Messages.ServerToClientMessages;

// Turns two messages into blocks, reads each block's type, and rebuilds it with the class that type names.
List<byte[]> blocks = new List<byte[]>
{
    new OnlineMoviments_SC("2026-12-14 19:00:00", "9", "Ann", "Employee", "Gate 2", "Turnstile", "Entry",
        "Finger 98%", 4, 7).GetByteListFromObject(),
    new UserSavedInTerminal_SC(12, 9, true, true).GetByteListFromObject()
};

foreach (byte[] block in blocks)
{
    MessagesTypes_SC type = new MessageType_SC().GetMessageType(block);
    Console.WriteLine($"{type} ({block.Length} bytes)");
    // A type with no case here is printed with its length but is not decoded.
    switch (type)
    {
        case MessagesTypes_SC.MovimentsOnline:
            OnlineMoviments_SC online = new OnlineMoviments_SC().GetObjectFromBytes(block);
            Console.WriteLine($"  {online.Data} #{online.Number} {online.Name} ({online.MovementType}) at {online.NameTerminal}/{online.NameDoor}, " +
                $"{online.Exit_entry}, {online.Information}, movement type {online.IdMovimentType}, door {online.IdDoor}");
            break;
        case MessagesTypes_SC.UserSavedInTerminal:
            UserSavedInTerminal_SC saved = new UserSavedInTerminal_SC().GetObjectFromBytes(block);
            Console.WriteLine($"  device {saved.DeviceID}, user {saved.EnrollNumber}, saved {saved.isSavedOK}, complete {saved.isCommandComplete}");
            break;
    }
}
