/// <summary>
/// Coroutine task identifiers, with TrainPanel1 as the only member, valued 0.
/// </summary>
public enum TaskCoroutineType
{
    TrainPanel1 = 0
}
