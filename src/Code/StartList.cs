/*
 * Contract for turning a racer list into a reordered start list.
 */
using System.Collections.Generic;

namespace SprintTool.Code
{
    interface StartList
    {
        List<Racer_Load> getBib(List<Racer_Load> rl);
    }

}
