// Stand-in for the car controller's settings asset: holds the steering choice.
public class RCC_Settings
{
    static RCC_Settings instance = new RCC_Settings();
    public static RCC_Settings Instance => instance;
    internal static void Reset() => instance = new RCC_Settings();
    public bool useSteeringWheelForSteering = true;
}
