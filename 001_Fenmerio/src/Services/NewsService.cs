using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Fenmerio.Configuration;
using Fenmerio.Models;

namespace Fenmerio.Services
{
    public class NewsService : BaseService<News>
    {

        /// <summary>
        /// Static, so all NewsService instances share one list; each getter below overwrites that
        /// same list.
        /// </summary>
        private static ICollection<News> NewsList { get; set; }

        public NewsService() { }

        public async Task<ICollection<News>> Get(string query = null, bool force = false) {
            // Every call resets News.Index.
            News.Index = 0;
            if (force || NewsList == null) {
                // Newest first by descending id, limited to LimitNewsToGet items.
                NewsList = await base.Get(string.Format("filter={{\"order\": \"id DESC\", \"limit\":{0}}}", Settings.LimitNewsToGet));

            }
            return NewsList;
        }

        public async Task<ICollection<News>> GetFirstTwoNews(bool force = false) {
            News.Index = 0;
            if (force || NewsList == null)
            {
                NewsList = await base.Get("filter={\"limit\": 2}");

            }
            return NewsList;
        }

        public async Task<ICollection<News>> GetRestOfNews(bool force = false)
        {
            News.Index = 0;
            if (force || NewsList == null)
            {
                NewsList = await base.Get("filter={\"skip\": 2}");

            }
            return NewsList;
        }

        /// <summary>
        /// Returns the first item of the shared list.
        /// </summary>
        public static News GetOneNew() {
            return NewsList.FirstOrDefault();
        }

    }
}
