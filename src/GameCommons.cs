/*
 * Static helpers that set a GameObject's image alpha, world position, scale and z rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GameCommons
{
	public static void SetColorAlpha(GameObject ob_data, float alpha)
	{
		// alpha is a percentage, so 50 gives 0.5. The object must have an Image component.
		float ra = 0.01f * alpha;

		Image image = ob_data.GetComponent<Image>();
		Color image_color = image.color;
		image_color.a = ra;
		image.color = image_color;
	}

	public static void SetMoveX(GameObject ob_data, float movex)
	{
		Vector3 mov = ob_data.transform.position;
		mov.x = mov.x + movex;

		ob_data.transform.position = mov;
	}

	public static void SetMoveY(GameObject ob_data, float movey)
	{
		Vector3 mov = ob_data.transform.position;
		mov.y = mov.y + movey;

		ob_data.transform.position = mov;
	}

	public static void SetScale(GameObject ob_data, float scale_ra)
	{
		// Also a percentage: 200 doubles x and y, while z stays 1.
		float ra = 0.01f * scale_ra; 

		ob_data.transform.localScale = new Vector3(ra, ra, 1.0f);
	}

	public static void SetRot(GameObject ob_data, float angle)
	{
		// Replaces the whole rotation, so any x or y tilt is lost.
		ob_data.transform.rotation = Quaternion.Euler(0.0f, 0.0f, angle);
	}
}
