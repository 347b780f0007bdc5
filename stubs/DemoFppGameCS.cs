// Stand-in for the touch-control kit's controller, which can't be had here: the game only switches
// its enabled flag.
public class DemoFppGameCS : UnityEngine.MonoBehaviour
{
}
