// The UI's root, beside its UISharedData.
public class UIRoot : Manager<UIRoot>
{
}
