/*
 * Randomly swaps positions among five transforms once, at Start.
 */
using UnityEngine;

public class Position : MonoBehaviour
{
    public Transform  A;//就当作做了手脚的点
    public Transform  B;
    public Transform D;
    public Transform E;
    public Transform F;

    public void Convertion()
    {
       // Random.Range with ints excludes the max, so this yields 1 to 7; values 5, 6 and 7 swap A
       // and B, a 3 in 7 chance.
       int  abRoll = Random.Range(1, 8);
        if (abRoll >= 5)
        {
            Vector3 temp2 = A.position;
            A.position = B.position;
            B.position = temp2;
        }

        // This yields 1 to 3, so exactly one of the D–E, D–F or E–F pairs is swapped.
        int pairRoll = Random.Range(1, 4);
        switch (pairRoll)
        {
            case 1:
                Vector3 temp3 = D.position;
                D.position = E.position;
                E.position = temp3;
                break;
            case 2:
                Vector3 temp4 = D.position;
                D.position = F.position;
                F.position = temp4;
                break;
            case 3:
                Vector3 temp5 = E.position;
                E.position = F.position;
                F.position = temp5;
                break;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        Convertion();
    }

  
}
