/*
 * Keeps two color channels per piece, one for DominoObject renderers and one for kit BodyObject
 * renderers. Awake reads each channel from the first material whose instance name is paint or
 * maincolor, paints it back and records both in Identity. Later ChangeColor calls repaint one
 * channel and update the cached color and Identity. MyColor reports the cached color for cloning.
 */
using UnityEngine;

public class ColorController : MonoBehaviour
{
	// For Changeable Color
	public GameObject[] DominoObject;

	// For Kit Only
	public GameObject[] BodyObject;

	private Color dominoColor = Color.black;
	private Color kitColor = Color.black;

	/// <summary>
	/// When false, ChangeColor does nothing, though Awake still paints the initial colors.
	/// </summary>
	public bool colorChangeable = true;

	private void Awake()
	{
		dominoColor = GetColor(true);
		kitColor = GetColor(false);

		ChangeDominoColor(dominoColor);
		ChangeKitColor(kitColor);

		GetComponent<Identity>().SetColor(dominoColor, true);
		GetComponent<Identity>().SetColor(kitColor, false);
	}

	public void ChangeColor(Color color, bool dominoOnly)
	{
		if (!colorChangeable)
			return;

		if (dominoOnly)
		{
			ChangeDominoColor(color);
		}
		else
		{
			ChangeKitColor(color);
		}
	}

	public Color MyColor(bool isDomino)
	{
		if (isDomino)
			return dominoColor;
		else
			return kitColor;
    }

	private void ChangeDominoColor(Color color)
	{
		// With no renderers the cached color and Identity are left unchanged.
		if (DominoObject.Length <= 0)
			return;

		foreach (GameObject myObject in DominoObject)
		{
			// change body color
			Material[] materialList = myObject.GetComponent<Renderer>().materials;
			foreach (Material mMaterial in materialList)
			{
				if (mMaterial.name == "paint (Instance)" || mMaterial.name == "maincolor (Instance)")
				{
					mMaterial.color = color;
				}
			}
		}

		dominoColor = color;
		GetComponent<Identity>().colordomino = dominoColor;
	}

	private void ChangeKitColor(Color color)
	{
		if (BodyObject.Length <= 0)
			return;

		foreach (GameObject myObject in BodyObject)
		{
			// change body color
			Material[] materialList = myObject.GetComponent<Renderer>().materials;
			foreach (Material mMaterial in materialList)
			{
				// Kit bodies match only the paint material, unlike the domino path.
				if (mMaterial.name == "paint (Instance)")
				{
					mMaterial.color = color;
				}
			}
		}

		kitColor = color;
		GetComponent<Identity>().colorkit = kitColor;
	}

	private Color GetColor(bool isDomino)
	{
		var myArray = DominoObject;
		if (!isDomino)
			myArray = BodyObject;

		Color color = Color.black;

		foreach (GameObject myObject in myArray)
		{
			// read body color
			Material[] materialList = myObject.GetComponent<Renderer>().materials;
			foreach (Material mMaterial in materialList)
			{
				if (mMaterial.name == "paint (Instance)" || mMaterial.name == "maincolor (Instance)")
				{
					color = mMaterial.color;
					return color;
				}
			}
		}
		// Black is returned when no renderer has a matching material.
		return color;
	}
}
