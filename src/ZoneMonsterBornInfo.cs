/*
 * Data holders: one pairs a scene-map monster entry with a count, the other groups monster ids by
 * batch index.
 */
using System.Collections.Generic;
using Schemas;

public class ZoneMonsterBornInfo {
    public SceneMapMonster raw;
    public int count;
}

public class ZoneMonsterBatchInfo {
    public int batchIdx;
    public List<int> monsterIds;

    public ZoneMonsterBatchInfo() {
        this.monsterIds = new List<int>();
    }
}
