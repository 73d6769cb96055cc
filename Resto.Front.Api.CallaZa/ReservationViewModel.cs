/*
 * Data behind the reservation window: display strings for each reservation row, plus the room
 * number and the row list. The constructor keeps a reference to the given list, not a copy. The
 * header reads the room number each time.
 */
using System.Collections.Generic;

namespace Resto.Front.Api.CallaZa
{
    public class ReservationItem
    {
        public string Id { get; set; }
        public string BookingId { get; set; }
        public string Name { get; set; }
        public string CheckIn { get; set; }
        public string CheckOut { get; set; }
    }


    public class ReservationViewModel
    {
        public string RoomNumber { get; set; }
        public List<ReservationItem> ReservationItems { get; set; }
        public string ReservationHeader => "Бронирование для номера " + RoomNumber;

        public ReservationViewModel(string roomNumber, List<ReservationItem> reservationItems)
        {
            RoomNumber = roomNumber;
            ReservationItems = reservationItems;
        }
    }
}
