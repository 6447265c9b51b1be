namespace DeviceLib
{
    /// <summary>
    /// A filter an instrument holds: its slot id and name.
    /// </summary>
    public class FilterInfo
    {
        public int Id;
        public string Name;

        public FilterInfo(int id, string name)
        {
            Id = id;
            Name = name;
        }
    }

    /// <summary>
    /// A filter a protocol measures with, named as the instrument names it.
    /// </summary>
    public class FilterItem
    {
        public string Name;

        public FilterItem(string name)
        {
            Name = name;
        }
    }
}
