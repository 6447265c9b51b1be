/*
 * Static lookup tables of RPM values, one for each motion type, each with three rows and four
 * columns, plus one shared flag, all held on the partial FormMain class.
 */
namespace Peltalia
{
    public partial class FormMain
    {
        /// <summary>
        /// Indexed [row, column] from zero, so the row labelled 1 under DOT 350 is LinearRPMS[0,
        /// 0], which is 210.
        /// </summary>
        static uint[,] LinearRPMS = {
            //    DOT 350   |  DOT 420  |  DOT 540  |  DOT 650
            // 1 |  210     |    270    |   330     |    450     |
            // 2 |  270     |    440    |   440     |    660     |
            // 3 |  330     |    420    |   540     |    630     |
            { 210, 270, 330, 450 },
            { 270, 440, 440, 660 },
            { 330, 420, 540, 630 }
        };

        /// <summary>
        /// Same 3 by 4 layout as LinearRPMS, so one index pair picks the matching cell in every
        /// table; for example, [2, 3] gives 900 here.
        /// </summary>
        static uint[,] OrbitalRPMS =
        {
            //    DOT 350   |  DOT 420  |  DOT 540  |  DOT 650
            // 1 |    160   |  240      |   340     |  480      |
            // 2 |  210     |  330     |    440    |  570      |
            // 3 |  320     |   480     |   600     |    900     |
            { 160, 240, 340, 480 },
            {  210, 330, 440, 570 },
            { 320, 480, 600, 900 }
        };

        /// <summary>
        /// Same layout again; [1, 2] gives 420, the row 2, DOT 540 cell.
        /// </summary>
        static uint[,] DoubleOrbitalRPMS =
        {
            //    DOT 350  |  DOT 420 |  DOT 540 |  DOT 650
            // 1 |    180   |  240     |   300   |  420      |
            // 2 |    240   |  330     |   420   |  540      |
            // 3 |    300   |  420     |   540   |  780      |
            { 180, 240, 300, 420 },
            { 240, 330, 420, 540 },
            { 300, 420, 540, 780 }
        };

        /// <summary>
        /// Static, so every FormMain instance shares this one value, which starts false.
        /// </summary>
        static bool cbMonitorChecked = false;
    }
}
