/*
 * Places this object on a circle around the player at one of 24 headings 15 degrees apart,
 * visiting them in shuffled order so each heading is used once before a reshuffle. Start lifts it
 * to the game's flight height and shuffles; each NextPos call moves it to the next heading and,
 * when lookAtOrigo is set, turns it to face the player.
 */
using UnityEngine;

public class CirclePos : MonoBehaviour {

    int x = 0;
    int radius = 140;
    int tutorialRadius = 140;
    public bool lookAtOrigo = true;
    int[] rotations = new int[]{0, 15, 30, 45, 60, 75, 90,
        105, 120, 135, 150, 165, 180,
        195, 210, 225, 240, 255, 270, 285, 300, 315, 330, 345};
    // Use this for initialization
    void Start () {

        Vector3 pos = transform.position;
        pos.y = GameManager.Instance.flightHeight;
        transform.position = pos;
        Shuffle();
    }

    public void SetRadius(int setRad)
    {
        radius = setRad;
    }

    public void NextPos()
    {
        // The index advances before use, so the first call uses the second shuffled heading.
        x++;

        //shuffle if reached end
        if(x >= rotations.Length)
        {
            x = 0;
            Shuffle();
        }

        Quaternion rotation = Quaternion.Euler(0, rotations[x], 0);

        // Example: heading 90 gives Vector3.right, so with radius 140 the point lies 140 units
        // along +x from the player.
        Vector3 newRot = rotation * Vector3.forward;


        Vector3 pos = GameManager.Instance.getPlayerTransform().position + newRot * radius;
        

        // On stage index 0 the circle is centred on the stage origin instead, using
        // tutorialRadius.
        if (GeneralManager.Instance.getCurrentStageIndex() == 0)
        {
            pos = GameManager.Instance.getCurrentOrigo() + newRot * tutorialRadius;
        }

        Vector3 relativePos = GameManager.Instance.getPlayerTransform().position - pos;

        transform.position = pos;
        if(lookAtOrigo)
        {
            // Aims at the player even in the stage-0 case, where the circle's centre is the
            // origin.
            transform.rotation = Quaternion.LookRotation(relativePos, transform.up);
        }
    }

    void Shuffle()
    {
        // Fisher–Yates shuffle: the exclusive upper bound of Random.Range keeps r in range, and r
        // may equal i, which leaves that value in place.
        for (int i = 0; i < rotations.Length; i++)
        {
            int tmp = rotations[i];
            int r = Random.Range(i, rotations.Length);
            rotations[i] = rotations[r];
            rotations[r] = tmp;
        }
    }

}
