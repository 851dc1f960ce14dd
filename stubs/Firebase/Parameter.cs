// Stand-in for Firebase Analytics' Parameter: a named value of an event.
namespace Firebase.Analytics
{
    public class Parameter
    {
        readonly string name;
        readonly object value;

        public Parameter(string parameterName, long parameterValue) { name = parameterName; value = parameterValue; }

        public override string ToString() => name + "=" + value;
    }
}
