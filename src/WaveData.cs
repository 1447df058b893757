using System.Collections.Generic;

// One side's wave in a battle: the monsters in the order they come, and the time between them.
public class WaveData
{
    public List<HaveMonster> Monsterlist = new List<HaveMonster>();
    public float NextTime;
}
