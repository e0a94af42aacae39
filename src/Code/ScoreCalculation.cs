/*
 * Builds a start list from a racer record file. calculateGroups reads the records, sorts them by
 * seed and splits them into three groups; shuffle randomises the order inside each group; and
 * generate numbers the racers in the group order chosen through setValues, assigns bibs and
 * encodes the result to the given stream. Settings such as StartBib, keepBib, MissingBibs and the
 * group order must be set before generate, which rereads the file on every call. Progress is
 * appended to a dated log file next to the executing assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

namespace SprintTool.Code
{
    class ScoreCalculation
    {
        List<Racer_Load> groupA = new List<Racer_Load>();
        List<Racer_Load> groupB = new List<Racer_Load>();
        List<Racer_Load> groupC = new List<Racer_Load>();

        List<Racer_Load> non_Raced = new List<Racer_Load>();

        FileInfo rcr_file;

        /// <summary>
        /// This is the first bib that generate hands out. It is used even if it appears in
        /// missingBibs, because the skip check runs only after each increment.
        /// </summary>
        int _startBib = 1;

        /// <summary>
        /// Filled by the MissingBibs setter, and generate compares its entries to bibNum.ToString()
        /// as exact text.
        /// </summary>
        List<string> missingBibs = new List<string>();

        bool _keepBib = false;

        private void Log(string msg)
		{
            if (logFilePath != "") {
                File.AppendAllLines(logFilePath, new[] { msg });
            }

        }
        /// <summary>
        /// The log path is set before the first Log call; until then logFilePath is empty and Log
        /// writes nothing. Runs on the same day append to the same file.
        /// </summary>
        public ScoreCalculation(FileInfo rcr_file)
        {
            string exPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string logName = string.Format("cohortLog{0}.txt", DateTime.Now.ToString("yyyy-MM-dd"));
            logFilePath = Path.Combine(exPath, logName);

            Log("Starting New Cohort Run 1 Start List Generation at :" + DateTime.Now.ToString("h:mm:ss tt"));
            this.rcr_file = rcr_file;
        }
        List<string> order = new List<string>();
        /// <summary>
        /// The expected values are A, B and C. generate skips any other text, and if setValues is
        /// never called only non_Raced is written.
        /// </summary>
        public void setValues(string first, string second, string third)
        {
            order.Clear();

            order.Add(first);
            order.Add(second);
            order.Add(third);

        }

        public bool keepBib { get => _keepBib; set => _keepBib = value; }
        public int StartBib { get => _startBib; set => _startBib = value; }
        public string MissingBibs { set
            {
                missingBibs.Clear();
                // Split does not trim, so "3, 4" stores " 4", which never equals the text of a bib
                // number.
                missingBibs.AddRange(value.Split(','));
            }
        }

        string logFilePath = "";

        public void generate(Stream stream)
        {
            // calculateGroups must run before shuffle, because it clears and refills the lists
            // that shuffle reorders.
            calculateGroups();

            // Shuffle
            shuffle();

            List<Racer_Load> rl_return = new List<Racer_Load>();

            // Pos1 counts up from 1 across all groups in output order. bibNum also advances when
            // keepBib leaves the existing bib in place.
            int startCount = 1;
            int bibNum = _startBib;

            foreach (string t in order)
            {
                if (t == "A")
                {
                    for (int i = 0; i < groupA.Count(); i++)
                    {
                        // Racer_Load is a struct, so rl is a copy: the Pos1 and Bib changes reach
                        // only rl_return, not groupA.
                        Racer_Load rl = groupA[i];
                        rl.Pos1 = string.Format("{0,3}", startCount);

                        if (!_keepBib)
						{
                            rl.Bib = string.Format("{0,3}", bibNum);
                        }

                        rl_return.Add(rl);
                        startCount++;
                        bibNum++;

                        
                        // For example, StartBib 1 with MissingBibs "3,4" gives bibs 1, 2, 5 and 6.
                        while (missingBibs.Contains(bibNum.ToString()))
                        {
                            bibNum++;
                        }

                        Log(string.Format("Group {0} name {1} bib {2}", t, rl.Name, rl.Bib));
                    }
                }
                else if (t == "B")
                {
                    for (int i = 0; i < groupB.Count(); i++)
                    {
                        Racer_Load rl = groupB[i];
                        rl.Pos1 = string.Format("{0,3}", startCount);

                        if (!_keepBib)
						{
                            rl.Bib = string.Format("{0,3}", bibNum);
                        }

                        rl_return.Add(rl);
                        startCount++;
                        bibNum++;


                        while (missingBibs.Contains(bibNum.ToString()))
                        {
                            bibNum++;
                        }

                        Log(string.Format("Group {0} name {1} bib {2}", t, rl.Name, rl.Bib));
                    }
                }
                else if (t == "C")
                {
                    for (int i = 0; i < groupC.Count(); i++)
                    {
                        Racer_Load rl = groupC[i];
                        rl.Pos1 = string.Format("{0,3}", startCount);

                        if (!_keepBib)
						{
                            rl.Bib = string.Format("{0,3}", bibNum);
                        }

                        rl_return.Add(rl);
                        startCount++;
                        bibNum++;

                        while (missingBibs.Contains(bibNum.ToString()))
                        {
                            bibNum++;
                        }

                        Log(string.Format("Group {0} name {1} bib {2}", t, rl.Name, rl.Bib));
                    }
                }
            }

            // Racers in non_Raced come after all three groups and continue the same position and
            // bib counters.
            for (int i = 0; i < non_Raced.Count(); i++)
            {
                Racer_Load rl = non_Raced[i];
                rl.Pos1 = string.Format("{0,3}", startCount);

                if (!_keepBib)
				{
                    rl.Bib = string.Format("{0,3}", bibNum);
                }

                rl_return.Add(rl);
                startCount++;
                bibNum++;

                // Skip Missing Bibs
                while (missingBibs.Contains(bibNum.ToString()))
                {
                    bibNum++;
                }

                Log(string.Format("Non Grouped name {1} bib {2}", rl.Name, rl.Bib));
            }

            Decode d = new Decode();
            // Writes the records in start order, starting at the stream's current position.
            d.Encode(stream, rl_return);
        }


        void shuffle()
        {
            groupA = Shuffle.ShuffleInternal(groupA).ToList();
            groupB = Shuffle.ShuffleInternal(groupB).ToList();
            groupC = Shuffle.ShuffleInternal(groupC).ToList();
            non_Raced = Shuffle.ShuffleInternal(non_Raced).ToList();

        }

        void calculateGroups()
        {
            groupA.Clear();

            groupB.Clear();

            groupC.Clear();
            non_Raced.Clear();

            Decode d = new Decode();
            List<Racer_Load> rl;
            using (FileStream stream = rcr_file.OpenRead())
            {
                rl = d.ReadRecords(stream).ToList();
            }

            // Calculate 3 Groups

            if((rl.Count() % 3) == 0)
            {
                // Each group is a consecutive slice of the records sorted by ascending SeedValue,
                // so group A holds the lowest seeds.
                int groupNum = rl.Count()/3;
                groupA.AddRange(rl.OrderBy(r => r.SeedValue).Take(groupNum));
                groupB.AddRange(rl.OrderBy(r => r.SeedValue).Skip(groupNum).Take(groupNum));
                groupC.AddRange(rl.OrderBy(r => r.SeedValue).Skip(groupNum * 2).Take(groupNum));
            }

            if ((rl.Count() % 3) == 1) // Give Last Group Extra Racer
            {
                int groupNum = rl.Count() / 3;
                groupA.AddRange(rl.OrderBy(r => r.SeedValue).Take(groupNum));
                groupB.AddRange(rl.OrderBy(r => r.SeedValue).Skip(groupNum).Take(groupNum));
                groupC.AddRange(rl.OrderBy(r => r.SeedValue).Skip(groupNum * 2).Take(groupNum + 1));
            }
            if ((rl.Count() % 3) == 2) // Give Middle and Last Groups Extra Racers
            {
                int groupNum = rl.Count() / 3;
                groupA.AddRange(rl.OrderBy(r => r.SeedValue).Take(groupNum));
                groupB.AddRange(rl.OrderBy(r => r.SeedValue).Skip(groupNum).Take(groupNum + 1));
                // With 8 records groupNum is 2, so A takes sorted indices 0 to 1, B takes 2 to 4,
                // and C skips 5 to take 5 to 7.
                groupC.AddRange(rl.OrderBy(r => r.SeedValue).Skip((groupNum * 2) +1).Take(groupNum + 1));
            }

            // First throws on an empty group. This happens with fewer than three records, since
            // groupNum is then 0 and group A stays empty.
            decimal gAs = groupA.OrderBy(r => r.SeedValue).First().SeedValue;
            decimal gBs = groupB.OrderBy(r => r.SeedValue).First().SeedValue;
            decimal gCs = groupC.OrderBy(r => r.SeedValue).First().SeedValue;

            // Ties across a boundary are kept together: if group A already holds B's lowest seed,
            // every B racer with that seed moves to A, and the same check moves racers from C into
            // B.
            if (groupA.Where(r => r.SeedValue == gBs).Count() > 0)
            {
                groupA.AddRange(groupB.Where(r => r.SeedValue == gBs));
                groupB.RemoveAll(r => r.SeedValue == gBs);
            }
            if (groupB.Where(r => r.SeedValue == gCs).Count() > 0)
            {
                groupB.AddRange(groupC.Where(r => r.SeedValue == gCs));
                groupC.RemoveAll(r => r.SeedValue == gCs);
            }

            Log("Total Size: " + rl.Count().ToString());
            Log("Group A Size: " + groupA.Count().ToString());
            Log("Group B Size: " + groupB.Count().ToString());
            Log("Group C Size: " + groupC.Count().ToString());
        }
    }
}
