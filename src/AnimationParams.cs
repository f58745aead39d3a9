/// <summary>
/// One material float that FadeButton runs from Min to Max.
/// </summary>
[System.Serializable]
public class AnimationParams
{
    public string Property;
    public float Min;
    public float Max;
}
