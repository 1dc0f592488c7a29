/*
 * A directory entry mapped to JSON, holding contact, address, revision and category fields. Icon
 * and Image pass through to private fields marked for JSON exclusion, so only the public names
 * appear in JSON. FullName and Letter are both derived from Title.
 */
using System;
using System.Linq;
using Fenmerio.Views.Directory.Views;
using Newtonsoft.Json;


namespace Fenmerio.Models
{
    public class Directories
    {

        public string Title { get; set; }
        public string FullName
        {
            get { return Title; }
        }
        public string Initials { get; set; }
        public string WebSite { get; set; }
        public string Description { get; set; }
        public string Icon
        {
            get
            {
                return IconToShow;
            }
            set
            {
                IconToShow = value;
            }
        }

        [JsonIgnore]
        private string IconToShow;

        public string Image
        {
            get
            {
                return ImageToShow;
            }
            set
            {
                ImageToShow = value;
            }
        }

        [JsonIgnore]
        private string ImageToShow;

        public string Boss { get; set; }
        public string PostalCode { get; set; }
        public string Address { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }
        public string RouteAma { get; set; }
        public DateTime RevisionDate { get; set; }
        public string Category { get; set; }
        public string Type { get; set; }
        public int Id { get; set; }

        public string RevisionText { get; set; }

        /// <summary>
        /// Letter is Title's first character, so "Library" gives "L". An empty Title makes First()
        /// throw InvalidOperationException, and a null one throws ArgumentNullException.
        /// </summary>
        public string Letter { get { return Title.First().ToString(); } }

        /// <summary>
        /// Main is nullable, so a value absent from the data stays null rather than false.
        /// </summary>
        public bool? Main { get; set; }

        public string PdfUrl { get; set; }
    }
}
