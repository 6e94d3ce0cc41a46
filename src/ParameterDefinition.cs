namespace Microsoft.Research.Filzbach
{
    /// <summary>
    /// A parameter of the model, moved by the sampler within [Lower, Upper].
    /// </summary>
    public class ParameterDefinition
    {
        public ParameterDefinition(string name, double lower, double upper, double value)
        {
            Name = name;
            Lower = lower;
            Upper = upper;
            Value = value;
        }

        public string Name { get; set; }
        public double Lower { get; set; }
        public double Upper { get; set; }
        public double Value { get; set; }
    }
}
