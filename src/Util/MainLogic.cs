using Yamb.GamePlay;

namespace Yamb.Util
{
    /// <summary>
    /// The one place where the form, the dice and the current score table meet; YambForm sets them.
    /// </summary>
    public class MainLogic
    {
        public static readonly MainLogic Instance = new MainLogic();

        public YambForm YambForm;
        public DicePanel DicePanel;
        public ScoreTable ScoreTable;
    }
}
