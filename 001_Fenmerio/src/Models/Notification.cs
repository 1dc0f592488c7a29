/*
 * A notification record read from JSON, with display properties derived from two flags. Permanent
 * notifications render at full opacity and use the RedLight background, white text and the white
 * icon, and their read state is forced to true whenever it is set. Other notifications use a white
 * background, BlueNav text and the blue icon, and dim to 0.7 opacity once read.
 */
using System;
using Fenmerio.Configuration;
using Newtonsoft.Json;
using Xamarin.Forms;
using System.ComponentModel;

namespace Fenmerio.Models
{
    public class Notification
    {
        [JsonIgnore]
        private double opacity = 1;
        private bool wasItRead;

        public bool Permanent { get; set; }

        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int NewsId { get; set; }
        public News News { get; set; }

        [JsonIgnore]
        public double Opacity
        {
            get
            {
                // Permanent overrides the stored opacity, so a permanent item stays at 1 whatever
                // was assigned.
                if (Permanent)
                {
                    return 1;
                }
                return opacity;
            }
            set { opacity = value; }
        }

        public bool WasItRead
        {
            get { return wasItRead; }
            set
            {
                // Setting WasItRead, whether directly, through MarkAsReadIt or during
                // deserialization, also sets the stored opacity: 0.7 when read and 1 when not.
                wasItRead = Permanent ? true : value;
                Opacity = wasItRead ? 0.7 : 1;
            }
        }

        [JsonIgnore]
        public FormattedString FormattedLabel
        {
            get
            {
                // A new FormattedString is built on each read: the date and the separator in bold,
                // then the plain title. The "/" in the format is the current culture's date
                // separator.
                return new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = Date.ToString("dd/MM/yyyy"), FontAttributes = FontAttributes.Bold },
                        new Span { Text = " | ", FontAttributes = FontAttributes.Bold },
                        new Span { Text = Title },
                    }
                };
            }
        }

        [JsonIgnore]
        public Color NotificationBackgroundColor { get
            {

                if (Permanent)
                {
                    // The resource lookups run on every get, so these keys must exist in the
                    // application resources.
                    return (Color)Application.Current.Resources["RedLight"];
                }

                return Color.White;
            }
        }

        [JsonIgnore]
        public Color NotificationTextColor
        {
            get
            {
                if (Permanent)
                {
                    return Color.White;
                }
                return (Color)Application.Current.Resources["BlueNav"];
            }
        }

        [JsonIgnore]
        public string NotificationImage
        {
            get
            {
                if (Permanent)
                {
                    return "icon_notification_white";
                }

                return "icon_notification_blue";
                  
            }
        }

        public void MarkAsReadIt()
        {
            WasItRead = true;
        }
    }
}
