// Stand-in for Unity's UI package (namespace UnityEngine.UI): the two widgets GameUI writes to; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public float fillAmount = 1;
	}

	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}
}
