/*
 * An event record with title, description, date, type, id and icon name, built by an empty
 * constructor.
 */
using System;

namespace Fenmerio.Models
{
    public class Events
    {
        public Events()
        {

        }

        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }
        public string Type { get; set; }
        public int Id { get; set; }

        public string Icon { get; set; }
    }
}
