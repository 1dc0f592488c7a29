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
        /// Static, so all NewsService instances share these lists; each getter keeps the list of its
        /// own query.
        /// </summary>
        private static ICollection<News> NewsList { get; set; }
        private static ICollection<News> FirstTwoNewsList { get; set; }
        private static ICollection<News> RestOfNewsList { get; set; }

        public NewsService() { }

        public async Task<ICollection<News>> Get(string query = null, bool force = false) {
            // Every call resets News.Index.
            News.Index = 0;
            if (force || NewsList == null) {
                // Newest first by descending id, limited to LimitNewsToGet items. A network failure
                // gives no news, as any other failed request does.
                try {
                    NewsList = await base.Get(string.Format("filter={{\"order\": \"id DESC\", \"limit\":{0}}}", Settings.LimitNewsToGet));
                } catch (Exception) {
                    NewsList = null;
                }

            }
            return NewsList;
        }

        public async Task<ICollection<News>> GetFirstTwoNews(bool force = false) {
            News.Index = 0;
            if (force || FirstTwoNewsList == null)
            {
                FirstTwoNewsList = await base.Get("filter={\"limit\": 2}");

            }
            return FirstTwoNewsList;
        }

        public async Task<ICollection<News>> GetRestOfNews(bool force = false)
        {
            News.Index = 0;
            if (force || RestOfNewsList == null)
            {
                RestOfNewsList = await base.Get("filter={\"skip\": 2}");

            }
            return RestOfNewsList;
        }

        /// <summary>
        /// Returns the first item of the shared list.
        /// </summary>
        public static News GetOneNew() {
            return NewsList.FirstOrDefault();
        }

    }
}
