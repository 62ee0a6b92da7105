using UnityEngine;

namespace Ralvelia//Set of classes to handle ui_element stuff
{
	/// <summary>
	/// Pool of MAX_ELEMENTS interface elements drawn in ascending sort order, so higher sort values
	/// appear on top.
	/// </summary>
	public class UIManager
	{
		public const int SORT_LOW1=1000;
		public const int SORT_LOW2=1500;
		public const int SORT_LOW3=2000;
		public const int SORT_MEDIUM1=4000;
		public const int SORT_MEDIUM2=4500;
		public const int SORT_MEDIUM3=5000;
		public const int SORT_HIGH1=7000;
		public const int SORT_HIGH2=7500;
		public const int SORT_HIGH3=8000;
		public const int MAX_ELEMENTS=50;
		public int num_elements;//how many elements do we have?
		public int next_element;//index of next available element
		/// <summary>
		/// Passed to every element created by this manager.
		/// </summary>
		public int index;//player ui or menu ui?
		public UIElement[] ui_element;//the elements themselves
		public int[] sorter;//sorting array
		public bool[] sort_used;//used for selection sort
		private RGame game;
		public UIManager(RGame g)
		{
			game=g;
			ui_element=new UIElement[MAX_ELEMENTS];
			for(int i=0;i<MAX_ELEMENTS;i++)
			{
				ui_element[i]=new UIElement(game);
			}
			sorter=new int[MAX_ELEMENTS];
			sort_used=new bool[MAX_ELEMENTS];
		}
		public void Initialize(int idx)
		{
			index=idx;
		}
		public void SortUIElements()//simple selection sort to find the correct order
		{
			int best_index,best_val;
			for(int i=0;i<MAX_ELEMENTS;i++)
			{
				sort_used[i]=false;
			}
			for(int i=0;i<num_elements;i++)
			{
				best_index=-1;
				// Values of 10000 or more are never picked. On equal sort values the lowest slot
				// index wins.
				best_val=10000;
				for(int j=0;j<MAX_ELEMENTS;j++)
				{
					if(ui_element[j].alive&&best_val>ui_element[j].sort&&sort_used[j]==false)
					{
						best_val=ui_element[j].sort;
						best_index=j;
					}
				}
				if(best_index==-1)
				{
					continue;
				}
				sorter[i]=best_index;
				sort_used[best_index]=true;
			}
		}
		/// <summary>
		/// Returns the slot used, or -1 when all slots are taken.
		/// </summary>
		public int CreateUIElement(Vector2 pos, int sort, UIElementType ut)//create ui element with no additional strings
		{
			if(num_elements<MAX_ELEMENTS)
			{
				ui_element[next_element].Create(pos,next_element,sort,ut,index);
				num_elements++;
				int at_index=next_element;
				FindNextElement();
				return at_index;
			}
			return -1;
		}
		public int CreateUIElement(Vector2 pos, int sort, UIElementType ut, string s1)//create ui element with one string
		{
			if(num_elements<MAX_ELEMENTS)
			{
				ui_element[next_element].Create(pos,next_element,sort,ut,index,s1);
				num_elements++;
				int at_index=next_element;
				FindNextElement();
				return at_index;
			}
			return -1;
		}
		public int CreateUIElement(Vector2 pos, int sort, UIElementType ut, string s1,string s2)//create ui element with two strings
		{
			if(num_elements<MAX_ELEMENTS)
			{
				ui_element[next_element].Create(pos,next_element,sort,ut,index,s1,s2);
				num_elements++;
				int at_index=next_element;
				FindNextElement();
				return at_index;
			}
			return -1;
		}
		public int CreateUIElement(Vector2 pos, int sort, UIElementType ut, string s1, string s2, string s3)//create ui element with three strings
		{
			if(num_elements<MAX_ELEMENTS)
			{
				ui_element[next_element].Create(pos,next_element,sort,ut,index,s1,s2,s3);
				num_elements++;
				int at_index=next_element;
				FindNextElement();
				return at_index;
			}
			return -1;
		}
		public void FindNextElement()//after creating an element, find the next available index ui_element it at
		{
			if(num_elements<MAX_ELEMENTS)
			{
				for(int i=0;i<MAX_ELEMENTS;i++)
				{
					if(!ui_element[i].alive)
					{
						next_element=i;
						return;
					}
				}
			}
			else
			{
				next_element=-1;
			}
		}
		public void Update(bool all)
		{
			for(int i=0;i<MAX_ELEMENTS;i++)
			{
				if(ui_element[i].alive)
				{
					if(ui_element[i].menu||all)
					{
						ui_element[i].Update();
					}
				}
			}
			// Draw reads sorter, so sorting runs on every call even when only menu elements were
			// updated.
			SortUIElements();//very important to sort the elements for color depth hierarchy
		}
		public void Draw()
		{
			for(int i=0;i<num_elements;i++)
			{
				ui_element[sorter[i]].Draw();
			}
		}
		/// <summary>
		/// The element only starts fading here and stays alive until it dies.
		/// </summary>
		public void Destroy(int n)
		{
			if(ui_element[n].alive)
			{
				ui_element[n].FadeAndDie();
			}
		}
		public void DestroyAll()
		{
			for(int i=0;i<MAX_ELEMENTS;i++)
			{
				if(ui_element[i].alive)
				{
					Destroy(i);
				}
			}
		}
		public void DestroyType(UIElementType ut)
		{
			for(int i=0;i<MAX_ELEMENTS;i++)
			{
				if(ui_element[i].type==ut&&ui_element[i].alive)
				{
					ui_element[i].FadeAndDie();
				}
			}
		}
		public bool TypeExists(UIElementType ut)//return true if an element with the specified type exists
		{
			for(int i=0;i<MAX_ELEMENTS;i++)
			{
				// Fading elements count as gone here, although FirstOfType still returns them.
				if(ui_element[i].type==ut&&ui_element[i].alive&&ui_element[i].fade_die==false)
				{
					return true;
				}
			}
			return false;
		}
		public int FirstOfType(UIElementType ut)
		{
			for(int i=0;i<MAX_ELEMENTS;i++)
			{
				if(ui_element[i].type==ut&&ui_element[i].alive)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
