/*
 * Declares an empty progress stat type enum inside an otherwise empty class.
 */
namespace Datas.Progress
{
    public class ProgressStat
    {
        public enum ProgressStatType
        {
        }
    }
}
