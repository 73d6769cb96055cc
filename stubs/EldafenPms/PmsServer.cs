// Replacement of the hotel's PMS server, for runs and tests here only. It serves the routes the
// CallaZa plug-in calls over HTTP on 127.0.0.1, answering from a JSON data file (hotel id, API key,
// rooms and their guests) and from what was posted to it, and logs each request and each folio it
// changes to stdout. Start: EldafenPms <data.json> <port>
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace EldafenPms
{
    public class PmsServer : IDisposable
    {
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        private readonly HttpListener listener = new HttpListener();
        private readonly Hotel hotel;

        public PmsServer(string dataFile, int port)
        {
            hotel = JsonConvert.DeserializeObject<Hotel>(File.ReadAllText(dataFile), JsonSettings);
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Method and path with query of every request, in arrival order.</summary>
        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        /// <summary>Charges by order number; a resend replaces the order's charge.</summary>
        public Dictionary<Guid, Charge> Charges { get; } = new Dictionary<Guid, Charge>();

        /// <summary>Accepted returns by order number.</summary>
        public Dictionary<Guid, List<Return>> Returns { get; } = new Dictionary<Guid, List<Return>>();

        public DateTime? LastHeartbeat { get; private set; }

        public static void Main(string[] args)
        {
            using (new PmsServer(args[0], int.Parse(args[1])))
            {
                Console.WriteLine($"Eldafen PMS replacement listening on http://127.0.0.1:{args[1]}/");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose() => listener.Close();

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                Requests.Enqueue(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.PathAndQuery} {body}");
                var (status, reply) = Answer(context.Request, body);
                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply, JsonSettings));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private (int, object) Answer(HttpListenerRequest request, string body)
        {
            if (request.Headers["X-Api-Key"] != hotel.ApiKey)
                return (401, new { error = "Invalid API key" });
            JObject json = body.Length > 0 ? JObject.Parse(body) : null;
            string hotelId = json != null ? (string)json["hotelId"] : request.QueryString["hotelId"];
            if (hotelId != hotel.HotelId)
                return (403, new { error = $"Unknown hotel {hotelId}" });
            switch (request.HttpMethod + " " + request.Url.AbsolutePath)
            {
                case "GET /roomStatus":
                    return RoomStatus(request.QueryString["roomNumber"]);
                case "POST /order":
                    return Order(json.ToObject<Charge>());
                case "GET /pluginStatus":
                    LastHeartbeat = DateTime.Now;
                    Console.WriteLine($"heartbeat of hotel {hotelId} at {LastHeartbeat:O}");
                    return (200, new { status = "connected", timestamp = LastHeartbeat, message = "Heartbeat recorded" });
                case "POST /orderReturn":
                    return OrderReturn(json.ToObject<Return>());
                default:
                    return (404, new { error = $"No route {request.Url.AbsolutePath}" });
            }
        }

        /// <summary>The guests checked in to the room, or null for an unknown room.</summary>
        private IEnumerable<Guest> CheckedInGuests(string roomNumber) =>
            hotel.Rooms.FirstOrDefault(r => r.RoomNumber == roomNumber)?.Guests.Where(g => g.Status == CheckedIn);

        private (int, object) RoomStatus(string roomNumber)
        {
            IEnumerable<Guest> guests = CheckedInGuests(roomNumber);
            if (guests == null)
                return (404, new { error = $"Room {roomNumber} not found" });
            return (200, new { roomNumber, guests });
        }

        private (int, object) Order(Charge charge)
        {
            if (CheckedInGuests(charge.RoomNumber)?.Any(g => g.BookingId == charge.BookingId) != true)
                return (422, new { error = $"Booking {charge.BookingId} is not checked in to room {charge.RoomNumber}" });
            Charges[charge.OrderNumber] = charge;
            PrintFolio(charge.BookingId);
            return (200, new { orderNumber = charge.OrderNumber, status = "accepted" });
        }

        private (int, object) OrderReturn(Return r)
        {
            if (!Charges.TryGetValue(r.OrderNumber, out Charge charge) || charge.BookingId != r.BookingId)
                return (200, new { status = "error", message = $"Order {r.OrderNumber} was not charged to booking {r.BookingId}" });
            decimal left = charge.TotalSum - Returned(r.OrderNumber);
            if (r.ReturnSum > left)
                return (200, new { status = "error", message = $"Return of {r.ReturnSum} passes what is left of the charge: {left}" });
            if (!Returns.ContainsKey(r.OrderNumber))
                Returns[r.OrderNumber] = new List<Return>();
            Returns[r.OrderNumber].Add(r);
            PrintFolio(charge.BookingId);
            return (200, new { status = "ok", message = "Return accepted", orderNumber = r.OrderNumber, returnedAt = DateTime.Now });
        }

        private decimal Returned(Guid orderNumber) =>
            Returns.TryGetValue(orderNumber, out var returns) ? returns.Sum(x => x.ReturnSum) : 0m;

        private void PrintFolio(string bookingId)
        {
            Console.WriteLine($"folio of booking {bookingId}:");
            foreach (Charge c in Charges.Values.Where(c => c.BookingId == bookingId))
                Console.WriteLine($"  order {c.OrderNumber} room {c.RoomNumber} {c.Status}: {c.TotalSum} {c.Currency}, {c.Items.Count} items, returned {Returned(c.OrderNumber)}");
        }

        private const string CheckedIn = "checked_in";

        public class Hotel
        {
            public string HotelId { get; set; }
            public string ApiKey { get; set; }
            public List<Room> Rooms { get; set; } = new List<Room>();
        }

        public class Room
        {
            public string RoomNumber { get; set; }
            public List<Guest> Guests { get; set; } = new List<Guest>();
        }

        public class Guest
        {
            public string GuestId { get; set; }
            public string Name { get; set; }
            public string Surname { get; set; }
            public string BookingId { get; set; }
            public string BookingNumber { get; set; }
            public string Status { get; set; }
            public DateTime CheckInDate { get; set; }
            public DateTime CheckOutDate { get; set; }
        }

        public class Charge
        {
            public Guid OrderNumber { get; set; }
            public string RoomNumber { get; set; }
            public string BookingId { get; set; }
            public List<Item> Items { get; set; } = new List<Item>();
            public decimal TotalSum { get; set; }
            public string Currency { get; set; }
            public string Status { get; set; }
        }

        public class Item
        {
            public string ProductName { get; set; }
            public decimal Quantity { get; set; }
            public decimal Price { get; set; }
        }

        public class Return
        {
            public Guid OrderNumber { get; set; }
            public string BookingId { get; set; }
            public decimal ReturnSum { get; set; }
            public string Currency { get; set; }
            public string Reason { get; set; }
        }
    }
}
