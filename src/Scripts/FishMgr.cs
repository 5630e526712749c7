/*
 * Owns the pool of fish. Init creates fishNum fish spread by depth, CheckHook hands out the first
 * free fish near the hook, and ResetFish re-rolls every pooled fish in place. freedomFishes holds
 * the fish that can still be caught, and fishes keeps all of them for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishMgr : MonoBehaviour {
    public GameObject fishTemplate;

    public int fishNum = 100;

    //鱼的集合
    private List<Fish> fishes = new List<Fish>();
    //自由鱼的集合
    private List<Fish> freedomFishes = new List<Fish>();

    // Use this for initialization
    void Start() {

    }


    // Update is called once per frame
    void Update() {


    }

    //初始化鱼群
    public void Init() {
        freedomFishes.Clear();

        for (int i = 0; i < fishNum; i++) {

            // Base depth grows evenly with i, plus 400–1199 of jitter; fish 50 of 100 starts at
            // half of seaDepth plus that jitter.
            AddFish((float)i / fishNum * GlobalValues.seaDepth + UnityEngine.Random.Range(400, 1200));
        }
    }

    //检测钩子钓到了任何鱼
    public Fish CheckHook(Vector3 hookPos) {
        for (int i = 0; i < freedomFishes.Count; i++) {
            var fish = freedomFishes[i];

            // Both world-space offsets must be under 50. The first match in list order wins, and
            // removing it from freedomFishes keeps it from being caught twice.
            if (Mathf.Abs(fish.transform.position.y - hookPos.y) < 50f) {
                if (Mathf.Abs(fish.transform.position.x - hookPos.x) < 50f) {
                    //钓中了
                    fish.BeCaught();
                    freedomFishes.RemoveAt(i);
                    return fish;
                }
            }
        }

        return null;
    }

    //添加一条鱼
    private void AddFish(float depth) {
        GameObject go = (GameObject)Instantiate(fishTemplate);

        go.transform.parent = transform;

        go.SetActive(true);

        var fish = go.GetComponent<Fish>();

        fish.BeRelease();

        int type = GlobalValues.GetRandomTypeByDepth(depth);
        // About a one-in-eight chance of gold here; ResetFish uses UserData.GetGoldRatio instead.
        bool isGold = UnityEngine.Random.Range(0, 1.0f) > 0.875f ? true : false;
        int price = GlobalValues.GetFishPriceByType(type, isGold);

        fish.SetValue(type, isGold, price);
        fish.SetDepth(depth);

        fishes.Add(fish);

        freedomFishes.Add(fish);
    }

    //重置鱼群
    public void ResetFish() {
        freedomFishes.Clear();
        for (int i = 0; i < fishNum; i++) {
            // Indexes fishes directly, so Init must already have created at least fishNum fish;
            // depth here uses a fixed 400 offset with no jitter.
            float depth = (float)i / fishNum * GlobalValues.seaDepth + 400;

            var fish = fishes[i];
            fish.BeRelease();

            freedomFishes.Add(fish);
            //放回鱼池
            fishes[i].transform.parent = transform;
            fishes[i].gameObject.SetActive(true);

            int type = GlobalValues.GetRandomTypeByDepth(depth);
            bool isGold = UnityEngine.Random.Range(0, 1.0f) < UserData.GetGoldRatio() ? true : false;
            int price = GlobalValues.GetFishPriceByType(type, isGold);

            fish.SetValue(type, isGold, price);

            fish.SetDepth(depth);
        }
    }
}
