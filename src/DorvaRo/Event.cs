namespace DorvaRo
{
    /// <summary>
    /// Something that happened, known by its name.
    /// </summary>
    public class Event
    {
        public Event(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
