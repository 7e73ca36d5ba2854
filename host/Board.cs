// The running level's board for the `board` and `cell` commands.
namespace Host
{
    static class Board
    {
        public static void Point(int x, int y) { }
        public static void Print() { }
    }
}
