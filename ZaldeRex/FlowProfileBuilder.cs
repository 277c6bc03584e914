
/*
 * Assembles FlowProfile instances through a fluent builder: a factory method yields a builder that
 * is either empty or preloaded with one default day, the With methods overwrite single settings or
 * replace list contents, and Build copies the collected state into a new profile. Because the
 * builder keeps its own lists, later With or Reset calls do not alter a profile already built, and
 * one builder can produce several profiles.
 */
namespace ZaldeRex
{
    public sealed class FlowProfileBuilder
    {
        private int _idx;
        private ISubGrid _parent;
        private bool _useDays;
        private IList<IProfileDay> _dayDefinitions = new List<IProfileDay>();
        private IList<IProfileDay> _days = new List<IProfileDay>();
        private string _name = string.Empty;
        private IList<IProfileValue> _profileValues = new List<IProfileValue>();

        /// <summary>
        /// Private, so builders come only from CreateDefault or CreateEmpty; the field initialisers
        /// already supply empty lists and an empty name.
        /// </summary>
        private FlowProfileBuilder()
        {
            // Prevent instantiation of this builder
        }

        /// <summary>
        /// The result has UseDays set, index 0 and no parent, because UseDefaults leaves those two
        /// fields at their initial values.
        /// </summary>
        public static FlowProfileBuilder CreateDefault()
        {
            FlowProfileBuilder builder = new FlowProfileBuilder();
            builder.UseDefaults();
            return builder;
        }

        public static FlowProfileBuilder CreateEmpty()
        {
            return new FlowProfileBuilder().Reset();
        }

        public FlowProfile Build()
        {
            FlowProfile profile = new FlowProfile();
            profile.Name = _name;
            // Each list is copied, so the profile shares none with the builder.
            profile.Days = new List<IProfileDay>(_days);
            profile.DayDefinitions = new List<IProfileDay>(_dayDefinitions);
            profile.ProfileValues = new List<IProfileValue>(_profileValues);
            profile.Idx = _idx;
            profile.Parent = _parent;
            profile.UseDays = _useDays;
            return profile;
        }

        public FlowProfileBuilder Reset()
        {
            _name = string.Empty;
            _days = new List<IProfileDay>();
            _dayDefinitions = new List<IProfileDay>();
            _profileValues = new List<IProfileValue >();
            _idx = 0;
            _parent = null;
            _useDays = false;
            return this;
        }

        /// <summary>
        /// Replaces the name, both day lists and the values and turns UseDays on, but keeps any
        /// index or parent set earlier.
        /// </summary>
        public FlowProfileBuilder UseDefaults()
        {
            _name = "DEFAULT";
            // The same day instance goes into both lists, so a built profile's Days and
            // DayDefinitions hold one shared object.
            var defaultDay = ProfileDayBuilder.CreateDefault().Build();
            _dayDefinitions = new List<IProfileDay>() { defaultDay };
            _days = new List<IProfileDay>() { defaultDay };
            _profileValues = new List<IProfileValue>();
            _useDays = true;
            return this;
        }

        /// <summary>
        /// Clears and refills the builder's own list instead of storing the argument, so later
        /// changes to the caller's list have no effect here; a null argument makes the foreach
        /// throw.
        /// </summary>
        public FlowProfileBuilder WithDayDefinitions(IList<IProfileDay> dayDefinitions)
        {
            _dayDefinitions.Clear();
            foreach (var item in dayDefinitions) 
            { 
                _dayDefinitions.Add(item);
            }
            return this;
        }

        public FlowProfileBuilder WithDays(IList<IProfileDay> days)
        {
            _days.Clear();
            foreach (var item in days)
            {
                _days.Add(item);
            }
            return this;
        }

        public FlowProfileBuilder WithIdx(int idx)
        {
            _idx = idx;
            return this;
        }

        public FlowProfileBuilder WithName(string name)
        {
            _name = name;
            return this;
        }

        public FlowProfileBuilder WithParent(ISubGrid parent)
        {
            _parent = parent;
            return this;
        }

        public FlowProfileBuilder WithProfileValues(IList<IProfileValue> profileValues)
        {
            _profileValues.Clear();
            foreach (var item in profileValues)
            {
                _profileValues.Add(item);
            }
            return this;
        }
    }
}
