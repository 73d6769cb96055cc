/*
 * Tests ListStorage persistence inside the per-test data directory that HostTest creates and
 * deletes. Records written by one instance are read by a new one. GetData returns the latest match
 * for an order, optionally filtered. RemoveAllData empties the file, and a file holding JSON null
 * reads as an empty list.
 */
using System;
using System.IO;
using Xunit;

namespace Resto.Front.Api.CallaZa.Tests
{
    public class StorageTests : HostTest
    {
        [Fact]
        public void Records_survive_a_new_storage_and_the_latest_match_is_returned_until_all_are_removed()
        {
            var orderId = Guid.NewGuid();
            var storage = new ListStorage<CallaZa.EldafenData>("records.json");
            storage.AddData(new CallaZa.EldafenData { OrderId = orderId, BookingId = "B-1" });
            storage.AddData(new CallaZa.EldafenData { OrderId = orderId, BookingId = "B-2" });
            // Two records share orderId, and a third, for another order, must never match.
            storage.AddData(new CallaZa.EldafenData { OrderId = Guid.NewGuid(), BookingId = "B-3" });

            var reopened = new ListStorage<CallaZa.EldafenData>("records.json");
            // GetData picks the most recently added match, B-2. A predicate excluding B-2 falls
            // back to B-1.
            Assert.Equal("B-2", reopened.GetData(orderId).BookingId);
            Assert.Equal("B-1", reopened.GetData(orderId, x => x.BookingId != "B-2").BookingId);

            // The removal reaches the file, since a fresh storage over it sees no records.
            reopened.RemoveAllData();
            Assert.Empty(new ListStorage<CallaZa.EldafenData>("records.json").GetAllData());
        }

        [Fact]
        public void A_file_holding_null_gives_an_empty_list()
        {
            // A JSON null in the file is read as an empty list instead of failing.
            File.WriteAllText(Path.Combine(DataDirectory, "records.json"), "null");

            Assert.Empty(new ListStorage<CallaZa.EldafenData>("records.json").GetAllData());
        }
    }
}
