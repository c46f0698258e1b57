// Stand-in for the host IDE platform: two values kept together.

namespace _3S.ElreVia.Utilities
{
    public class Pair<T1, T2>
    {
        public T1 first;

        public T2 second;

        public Pair(T1 first, T2 second)
        {
            this.first = first;
            this.second = second;
        }
    }
}
