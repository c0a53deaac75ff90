/// <summary>
/// event that is triggered at each swarm round start
/// </summary>
public class E_WaveUIUpdate : BaseEvent
{
    public int CurrentWave;
    public int TotalWaves;
    public E_WaveUIUpdate(int currentWave, int totalWaves)
    {
        CurrentWave = currentWave;
        TotalWaves = totalWaves;
    }
}
