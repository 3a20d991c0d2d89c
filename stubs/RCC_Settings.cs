// Stand-in for the car controller's settings asset (RCC_Settings): only the two steering flags the
// scripts set.
public class RCC_Settings
{
    public static RCC_Settings Instance { get; } = new RCC_Settings();

    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}
