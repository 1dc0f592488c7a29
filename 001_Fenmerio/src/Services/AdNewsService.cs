/*
 * Fetches ad news with each item's linked news included, through the shared authenticated GET of
 * BaseService.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Fenmerio.Models;

namespace Fenmerio.Services
{
    public class AdNewsService : BaseService<AdNews>
    {
        public AdNewsService() { }

        public override async Task<ICollection<AdNews>> Get(string query = null)
        {
            // The query argument is ignored; every call sends this include filter instead.
            return await base.Get("filter={\"include\": \"news\"}");
        }
    }
}
