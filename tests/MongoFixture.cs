using System;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    /// <summary>
    /// Data tests run against the MongoDB stand-in started by the README's test command; each test
    /// writes under links of its own, since the entity caches load once per process.
    /// </summary>
    public static class Unique
    {
        public static string Link(string name) => $"http://movies.example/{name}-{Guid.NewGuid():N}";
    }
}
