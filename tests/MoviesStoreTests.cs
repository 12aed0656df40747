using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.Repository;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Xunit;

namespace Common.Tests
{
    public class MoviesStoreTests
    {
        [Fact]
        public void Add_UpsertsByLink_AndLookupsFindTheMovie()
        {
            var factory = MongoContext.Instance.CinemaFactory;
            var link = Unique.Link("dune");
            var movie = new Cinema { Link = link, Name = "Dune", ReleaseDate = DateTime.Now.AddDays(-20) };
            movie.Categories.Add(new CategoryBase { Name = "Science-fiction" });
            factory.Add(movie);
            var id = factory.GetCinemaByUrl(link).Id;

            factory.Add(new Cinema { Link = link, Name = "Dune 2", ReleaseDate = DateTime.Now.AddDays(-20) });
            Assert.Equal(id, factory.GetCinemaByUrl(link).Id);
            Assert.Equal("Dune 2", factory.GetCinemaByUrl(link).Name);
            Assert.Null(factory.GetCinemaByUrl(Unique.Link("unknown")));
        }
    }
}
