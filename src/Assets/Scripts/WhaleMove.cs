/*
 * Moves the object steadily along its local negative z axis and turns it each frame while it is
 * outside a two-unit range in x or y.
 */
using UnityEngine;

public class WhaleMove : MonoBehaviour {
	
	public float whaleSpeed = 10.0f;
	public float RotateSpeed = 10.0f;
	
	// Update is called once per frame
	void Update () {
		
		if((transform.position.x > 2)||(transform.position.x < -2)||(transform.position.y>2)){
			transform.Rotate(RotateSpeed,RotateSpeed*6,0);
		}
		else if(transform.position.y<-2){
			transform.Rotate(-RotateSpeed,RotateSpeed*6,0);
		}
		
		
		transform.Translate (0, 0,-whaleSpeed * Time.deltaTime*3);
		
	}
}
