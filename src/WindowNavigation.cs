/*
 * Keeps one lazily created manager that holds registered window navigators and sends the Escape
 * key to the front one from a single polling coroutine. Main navigators are appended and others
 * are put in front, so the latest non-main window gets the back key before any main one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class WindowNavigation : MonoBehaviour
{

	private static WindowNavigation instance;
	private bool hasNavigators = false;

	void Awake()
	{
	}

	private List<WindowNavigator> navigatorStack = new List<WindowNavigator>();

	public void addNavigator(WindowNavigator navigator, bool isMain)
	{
		if (isMain)
		{
			navigatorStack.Add(navigator);
		}
		else
		{
			navigatorStack.Insert(0, navigator);
		}
		// The flag is set once the coroutine starts, so the coroutine is started only once per
		// manager.
		if (!hasNavigators)
		{
			StopAllCoroutines();
			StartCoroutine(BackButtonAction());
		}

	}

	public void removeNavigator(WindowNavigator navigator)
	{
		if (navigatorStack.Count > 0)
		{
			// Removes the calling navigator's entry.
			navigatorStack.Remove(navigator);
		}
		else
		{
			Debug.LogError("No hay navegador");
		}
	}
	IEnumerator BackButtonAction()
	{
		hasNavigators = true;
		while (true)
		{

			// Escape reaches only the first navigator, when there is one.
			if (Input.GetKeyDown(KeyCode.Escape) && navigatorStack.Count > 0)
			{
				navigatorStack[0].OnBackButton();
			}

			yield return null;

		}

	}
	public static void AddNavigator(WindowNavigator navigator, bool isMain)
	{
		if (instance == null)
		{
			instance = new GameObject("NavigationManager").AddComponent<WindowNavigation>();
		}
		instance.addNavigator(navigator, isMain);
	}

	public static void RemoveNavigator(WindowNavigator navigator)
	{
		// Unity's bool check also treats a destroyed manager as absent.
		if (instance)
		{
			instance.removeNavigator(navigator);
		}
	}


}
