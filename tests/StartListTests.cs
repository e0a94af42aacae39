/*
 * Tests the start list code by round trips. Each test builds racers as padded records, writes them
 * to a temporary record file with Decode.Encode, runs ScoreCalculation.generate into memory and
 * reads the result back with Decode.ReadRecords. The Seeds helper sorts seed values, so a group is
 * checked only for which racers it holds and not for their order inside the group. Run3StartList
 * and the shuffle are tested directly on lists.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SprintTool.Code;
using Xunit;

namespace SprintTool.Tests
{
    public class StartListTests
    {
        static Racer_Load Racer(string name, int seed, int bib, int pos1)
        {
            Racer_Load r = new Racer_Load();
            // Values are padded the way the record fields hold them. The name is 40 characters,
            // the seed is right-aligned in 7, and bib and position are right-aligned in 3, so bib
            // 7 becomes "  7".
            r.name = Encoding.UTF8.GetBytes(name.PadRight(40));
            r.Seed = Encoding.UTF8.GetBytes(seed.ToString().PadLeft(7));
            r.Bib = string.Format("{0,3}", bib);
            r.Pos1 = string.Format("{0,3}", pos1);
            return r;
        }

        static FileInfo RecordFile(IEnumerable<Racer_Load> racers)
        {
            // GetTempFileName creates an empty file, and File.Create then overwrites it with the
            // encoded records.
            string path = Path.GetTempFileName();
            using (FileStream stream = File.Create(path))
            {
                new Decode().Encode(stream, racers);
            }
            return new FileInfo(path);
        }

        static List<Racer_Load> Generate(ScoreCalculation calculation)
        {
            MemoryStream stream = new MemoryStream();
            calculation.generate(stream);
            // A fresh stream over the written bytes starts reading at position zero, whatever
            // position generate left behind.
            return new Decode().ReadRecords(new MemoryStream(stream.ToArray())).ToList();
        }

        static decimal[] Seeds(IEnumerable<Racer_Load> racers)
        {
            return racers.Select(r => r.SeedValue).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void Run1StartListKeepsTiedSeedsTogetherInTheGivenGroupOrder()
        {
            // Seed 3 is tied across the A/B boundary and seed 6 across the B/C boundary.
            int[] seeds = { 9, 3, 6, 1, 8, 3, 5, 2, 6 };
            // The original bibs run from 50 to 58, so they can never be confused with the bibs
            // numbered from 10 later on.
            List<Racer_Load> racers = seeds.Select((s, i) => Racer("Racer " + i, s, 50 + i, 0)).ToList();
            ScoreCalculation calculation = new ScoreCalculation(RecordFile(racers));
            // Sorted, the seeds are 1,2,3,3,5,6,6,8,9. Group A gets 1,2,3,3, group B gets 5,6,6
            // and group C gets 8,9, so start order B, A, C begins with 5,6,6.
            calculation.setValues("B", "A", "C");
            calculation.StartBib = 10;
            calculation.MissingBibs = "12,15";

            List<Racer_Load> list = Generate(calculation);

            Assert.Equal(new decimal[] { 5, 6, 6 }, Seeds(list.Take(3)));
            Assert.Equal(new decimal[] { 1, 2, 3, 3 }, Seeds(list.Skip(3).Take(4)));
            Assert.Equal(new decimal[] { 8, 9 }, Seeds(list.Skip(7)));
            Assert.Equal(Enumerable.Range(1, 9).Select(p => string.Format("{0,3}", p)), list.Select(r => r.Pos1));
            // Numbering starts at 10 and skips the missing bibs 12 and 15.
            Assert.Equal(new[] { " 10", " 11", " 13", " 14", " 16", " 17", " 18", " 19", " 20" }, list.Select(r => r.Bib));

            calculation.keepBib = true;
            list = Generate(calculation);

            // With keepBib set, each racer keeps its original bib, matched by name.
            Assert.All(list, r => Assert.Equal(racers.Single(o => o.Name == r.Name).Bib, r.Bib));
        }

        [Theory]
        [InlineData(10, 3, 3, 4)]
        [InlineData(11, 3, 4, 4)]
        public void Run1StartListGivesLeftoverRacersToTheLaterGroups(int count, int sizeA, int sizeB, int sizeC)
        {
            // The records are in descending seed order, so the grouping cannot rely on the input
            // order.
            List<Racer_Load> racers = Enumerable.Range(1, count).Reverse().Select(s => Racer("Racer " + s, s, s, 0)).ToList();
            ScoreCalculation calculation = new ScoreCalculation(RecordFile(racers));
            calculation.setValues("A", "B", "C");
            calculation.MissingBibs = "";

            List<Racer_Load> list = Generate(calculation);

            // Ten racers split 3,3,4 and eleven split 3,4,4, so the leftover racers from dividing
            // by three go to the later groups.
            Assert.Equal(Enumerable.Range(1, sizeA).Select(s => (decimal)s), Seeds(list.Take(sizeA)));
            Assert.Equal(Enumerable.Range(sizeA + 1, sizeB).Select(s => (decimal)s), Seeds(list.Skip(sizeA).Take(sizeB)));
            Assert.Equal(Enumerable.Range(sizeA + sizeB + 1, sizeC).Select(s => (decimal)s), Seeds(list.Skip(sizeA + sizeB)));
        }

        [Fact]
        public void Run3StartListSwapsTheHalvesOfTheStartOrder()
        {
            StartList sl = new Run3StartList();
            List<Racer_Load> racers = Enumerable.Range(1, 9).Select(p => Racer("Racer " + p, p, p, p)).ToList();

            List<Racer_Load> list = sl.getBib(racers);

            // Nine racers come back with positions 6 to 9 first and positions 1 to 5 after them.
            Assert.Equal(new[] { 6, 7, 8, 9, 1, 2, 3, 4, 5 }, list.Select(r => int.Parse(r.Pos1)));
        }

        [Fact]
        public void ReadingDropsDeletedRecordsAndATrailingPartRecord()
        {
            MemoryStream stream = new MemoryStream();
            new Decode().Encode(stream, new[] { Racer("Anna", 1, 1, 1), Racer("DELETED RECORD", 2, 2, 2), Racer("Ben", 3, 3, 3) });
            // Ten zero bytes after the records form a part record, which reading drops.
            stream.Write(new byte[10], 0, 10);
            stream.Position = 0;

            List<Racer_Load> list = new Decode().ReadRecords(stream).ToList();

            Assert.Equal(new[] { "Anna", "Ben" }, list.Select(r => r.Name.Trim()));
        }

        [Fact]
        public void ShuffleCanLeaveAnItemInPlace()
        {
            int[] pair = { 1, 2 };
            HashSet<string> orders = new HashSet<string>();
            // Two hundred shuffles of two items must produce both orders.
            for (int i = 0; i < 200; i++)
            {
                orders.Add(string.Join(",", Shuffle.ShuffleInternal(pair)));
            }

            Assert.Equal(2, orders.Count);
        }
    }
}
