/*
 * A news item read from JSON, plus display values computed on each read. Every construction,
 * including one made during deserialization, advances two static counters: one records the
 * instance's creation order, the other cycles through four mask and colour slots. The first
 * instance created gets its own mask and the first colour, while later ones use their assigned
 * slot. Image sizes scale from the screen width that IUtilsDependency reports.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Fenmerio.Configuration;
using Fenmerio.Dependencies;
using Xamarin.Forms;

namespace Fenmerio.Models
{
    public class News
    {
        [JsonIgnore]
        public static int Index;
        [JsonIgnore]
        private static int staticMask;
        [JsonIgnore]
        private int mask;
        [JsonIgnore]
        private int myIndex;

        public string Title { get; set; }
        public string Intro { get; set; }
        public string Detail { get; set; }
        public DateTime Date { get; set; }
        public string Image { get; set; }
        public int Id { get; set; }

        [JsonIgnore]
        private string ImageToShow { get; set; }


        [JsonIgnore]
        private string[] masks = { "img_mask_blue_1", "img_mask_pink_1", "img_mask_purple_1", "img_mask_yellow_2" };
        [JsonIgnore]
        private string[] colors = { "#0098B2", "#EF476F", "#9652E9", "#FFD166" };

        /// <summary>
        /// The counters are process-wide and never reset here. For example, the first five
        /// instances get myIndex 0 to 4 and mask 0, 1, 2, 3, 0, because staticMask wraps to 0 once
        /// it reaches 4.
        /// </summary>
        public News()
        {
            myIndex = Index;
            Index++;

            mask = staticMask;
            staticMask++;

            if(staticMask == masks.Length)
            {
                staticMask = 0;
            }
        }

        [JsonIgnore]
        public string DateFormat
        {

            get
            {
                // Spanish month names come out in lowercase, and ToTitleCase with the current
                // culture then capitalises each word.
                var date = Date.ToString("HH:mm dd MMMM yyyy", new CultureInfo("es-ES"));
                return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(date);
            }
        }


        /// <summary>
        /// With a screen width of 360, HeightMask is 240 and HeightImage is about 324.
        /// </summary>
        [JsonIgnore]
        public double HeightMask { get { return DependencyService.Get<IUtilsDependency>().GetScreenWidth() / 1.5; } }

        [JsonIgnore]
        public double WidthImage { get { return DependencyService.Get<IUtilsDependency>().GetScreenWidth(); } }

        [JsonIgnore]
        public double HeightImage { get { return DependencyService.Get<IUtilsDependency>().GetScreenWidth() / 1.11; } }


        [JsonIgnore]
        public double HeightImageDetail { get { return DependencyService.Get<IUtilsDependency>().GetScreenWidth(); } }

        [JsonIgnore]
        public string ImageMask
        {
            get
            {
                if (myIndex == 0)
                {
                    return "img_mask_2";
                }

                return masks[mask];
            }
        }

        [JsonIgnore]
        public string Color
        {
            get
            {
                if (myIndex == 0)
                {
                    return colors[0];
                }

                return colors[mask];
            }
        }

        [JsonIgnore]
        public News Instance { get { return this; } }

    }
}
