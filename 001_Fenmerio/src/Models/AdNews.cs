/*
 * A news advert record: an id, a link kept in a private field, and the News item it points to.
 */
using Newtonsoft.Json;

namespace Fenmerio.Models
{
    public class AdNews
    {
        public int Id { get; set; }
        public string Link {
            get
            {
                return ImageToShow;
            }
            set
            {
                ImageToShow = value;
            }
        }

        public News News { get; set; }

        [JsonIgnore]
        private string ImageToShow {get;set;}

    }
}
