// The half of DeadTime missing from the first commit: the lifetime it destroys its object after.
public partial class DeadTime
{
    /// <summary>Seconds from Awake until the object is destroyed; set where the component is placed.</summary>
    public float lifetime;
}
