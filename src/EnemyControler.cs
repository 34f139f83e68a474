/// <summary>
/// Enemy type that takes all of its behaviour from PlayerController and adds no members.
/// </summary>
public class EnemyControler : PlayerController {
}
