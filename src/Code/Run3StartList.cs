/*
 * Rewrites each racer's Pos1 so that the second half of the start order moves ahead of the first
 * half.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SprintTool.Code
{
    class Run3StartList :StartList
    {
        public List<Racer_Load> getBib(List<Racer_Load> rl)
        {
            List<Racer_Load> rlReturn = new List<Racer_Load>();
            // Max compares Pos1 as text before it is parsed. With 9 racers half is 4.5, so
            // positions 1 to 4 become 6 to 9 and positions 5 to 9 become 1 to 5, with midpoints
            // rounded away from zero.
            double half = Math.Round(int.Parse(rl.Max(r => r.Pos1)) / 2.0, 1);
            for (int i = 0; i < rl.Count(); i++)
            {
                Racer_Load item = rl[i];
                double oldPos = int.Parse(item.Pos1);

                int newPos = 0;
                if (oldPos <= half)
                {
                    newPos = (int)Math.Round(oldPos + half, MidpointRounding.AwayFromZero);
                }
                else
                {
                    newPos = (int)Math.Round(oldPos - half, MidpointRounding.AwayFromZero);
                }

                item.Pos1 = string.Format("{0,3}", newPos);
                rlReturn.Add(item);
            }

            return rlReturn;

        }
    }
}
