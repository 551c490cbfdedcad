/// <summary>
/// The parameters of a push-message launch, read from their JSON by LitJson in
/// MessageController.onLaunchFromMessage.
/// </summary>
public class CallbackParams
{
	public string id;
}
