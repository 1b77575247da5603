/*
 * Checks several shared helpers. DefaultState is a keyed store with typed reads, Division and Key
 * compare by value, and document numbers sort naturally. DataSerializer writes a document once
 * into a temporary file that lasts until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeMex.Ambient;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Helpers;
using Xunit;

namespace ObmeMex.Tests.CoreDomain
{
    public class StateAndCheckersTests
    {
        [Fact]
        public void StateKeepsTheLastValuePerKeyAndForgetsRemovedOnes()
        {
            IState state = new DefaultState();
            state.AddOrReplaceState("Division", new Division { Id = 1, Name = "A" });
            state.AddOrReplaceState("Division", new Division { Id = 2, Name = "B" });

            Assert.Equal("B", state.Get<Division>("Division").Name);
            state.Remove("Division");
            Assert.False(state.ContainsKey("Division"));
            // After Remove, GetOrDefault gives null while Get throws KeyNotFoundException.
            Assert.Null(state.GetOrDefault<Division>("Division"));
            Assert.Throws<KeyNotFoundException>(() => state.Get<Division>("Division"));
        }

        [Fact]
        public void GetOrDefaultGivesTheDefaultForAValueOfAnotherType()
        {
            IState state = new DefaultState();
            state.AddOrReplaceState("Income", "not an income");

            // GetOrDefault returns the fallback when the stored value has another type, whereas
            // Get throws InvalidCastException.
            Assert.Equal(5, state.GetOrDefault("Income", 5));
            Assert.Throws<InvalidCastException>(() => state.Get<Division>("Income"));
        }

        [Fact]
        public void DivisionsAndKeysAreEqualByValue()
        {
            var cache = new Dictionary<Division, string> { { new Division { Id = 3, Name = "old name" }, "sprav.sqlite" } };
            // Division equality ignores Name, so a Division with the same Id and no name finds the
            // cached entry.
            Assert.Equal("sprav.sqlite", cache[new Division { Id = 3 }]);
            Assert.True(new Key(10) == new Key(10));
            // The inequality operator must handle a null operand without throwing.
            Assert.True(new Key(10) != null);
            Assert.False(new Key(10) == new Key(11));
        }

        [Fact]
        public void DocumentNumbersSortNaturally()
        {
            var numbers = new[] { "Н-10", "н-9", "Н-100", "А-2" };
            // Ordering ignores letter case and compares digit runs as numbers, so 9 comes before
            // 10, and 10 before 100.
            Assert.Equal(new[] { "А-2", "н-9", "Н-10", "Н-100" }, numbers.OrderBy(n => n, new NaturalComparer()).ToArray());
        }

        [Fact]
        public void ASerializedDocumentIsWrittenOnceAndItsTempFileGoesOnDispose()
        {
            var writes = 0;
            string file;
            // The callback runs on the first OpenRead only. The second open reuses the same file,
            // and Dispose deletes it.
            using (var data = new DataSerializer(s => { writes++; s.WriteByte(42); }))
            {
                using (var stream = data.OpenRead())
                {
                    Assert.Equal(42, stream.ReadByte());
                    file = ((System.IO.FileStream)stream).Name;
                }
                using (data.OpenRead())
                {
                }
                Assert.True(System.IO.File.Exists(file));
            }
            Assert.Equal(1, writes);
            Assert.False(System.IO.File.Exists(file));
        }
    }
}
