/*
 * Tracks development for four categories: population, ship material, build material and defense.
 * Each category is a ROOT node with a FACTORY child at index 0 and a STORAGE child at index 1.
 * Every public getter, setter and Develop resolves its (DevType, BuildingType) pair through
 * GetBuilding, then reads or writes that node's stage, cap, cost or bonus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceHostCostToCost
{
	public class Development
	{
		Node popDevRoot;
		Node shipMatDevRoot;
		Node buildMatDevRoot;
		Node defenseDevRoot;
		
		/// <summary>
		/// A tree node. Only types other than FACTORY and STORAGE get a children list, so building
		/// nodes are leaves whose children field stays null.
		/// </summary>
		private class Node
		{
			public BuildingType type;
			//should be unused if this is a leaf
			public List<Node> children;
			
			private int devStage;
			private int devCap;
			private PlanetResources devCost;
			/// <summary>
			/// Every node starts with a bonus of 0.1 until SetDevelopmentBonus replaces it.
			/// </summary>
			private float devBonus = 0.1f;
			
			public Node(BuildingType type)
			{
				this.type = type;
				
				// FACTORY and STORAGE start at stage 0 with cap 4. Any other type is marked -1/-1
				// and given an empty children list, which the Development constructor needs before
				// it calls Add.
				switch (type)
				{
					case BuildingType.FACTORY:
					
						this.devStage = 0;
						this.devCap = 4;
						break;
				
					case BuildingType.STORAGE:
					
						this.devStage = 0;
						this.devCap = 4;
						break;
					
					default:
					
						this.devStage = -1;
						this.devCap = -1;
						this.children = new List<Node>();
						break;
				}
			}
			
			public int DevStage
			{
				get
				{
					return this.devStage;
				}
				set
				{
					this.devStage = value;
				}
			}
			
			public int DevCap
			{
				get
				{
					return this.devCap;
				}
				set
				{
					this.devCap = value;
				}
			}
			
			public PlanetResources DevCost
			{
				get
				{
					return this.devCost;
				}
				set
				{
					this.devCost = value;
				}
			}
			
			public float DevBonus
			{
				get
				{
					return this.devBonus;
				}
				set
				{
					this.devBonus = value;
				}
			}
		}
		
		/// <summary>
		/// Builds four separate two-level trees. The order of the Add calls fixes FACTORY at index
		/// 0 and STORAGE at index 1, and GetBuilding reads them by those positions.
		/// </summary>
		public Development()
		{
			this.popDevRoot = new Node(BuildingType.ROOT);
			this.popDevRoot.children.Add(new Node(BuildingType.FACTORY));
			this.popDevRoot.children.Add(new Node(BuildingType.STORAGE));
			
			this.shipMatDevRoot = new Node(BuildingType.ROOT);
			this.shipMatDevRoot.children.Add(new Node(BuildingType.FACTORY));
			this.shipMatDevRoot.children.Add(new Node(BuildingType.STORAGE));
			
			this.buildMatDevRoot = new Node(BuildingType.ROOT);
			this.buildMatDevRoot.children.Add(new Node(BuildingType.FACTORY));
			this.buildMatDevRoot.children.Add(new Node(BuildingType.STORAGE));
			
			this.defenseDevRoot = new Node(BuildingType.ROOT);
			this.defenseDevRoot.children.Add(new Node(BuildingType.FACTORY));
			this.defenseDevRoot.children.Add(new Node(BuildingType.STORAGE));
		}
		
		/// <summary>
		/// Returns null for any building type other than FACTORY or STORAGE, or for an unlisted
		/// DevType. For example, (POPULATION, ROOT) breaks out of its case and reaches the final
		/// return.
		/// </summary>
		private Node GetBuilding(DevType dType, BuildingType bType)
		{
			switch (dType)
			{
				case DevType.POPULATION:
				
					if (bType.Equals(BuildingType.FACTORY))
					{
						return this.popDevRoot.children[0];	
					}
					else if (bType.Equals(BuildingType.STORAGE))
					{
						return this.popDevRoot.children[1];
					}
					break;
					
				case DevType.SHIP_MAT:
				
					if (bType.Equals(BuildingType.FACTORY))
					{
						return this.shipMatDevRoot.children[0];	
					}
					else if (bType.Equals(BuildingType.STORAGE))
					{
						return this.shipMatDevRoot.children[1];
					}
					break;
					
				case DevType.BUILD_MAT:
				
					if (bType.Equals(BuildingType.FACTORY))
					{
						return this.buildMatDevRoot.children[0];	
					}
					else if (bType.Equals(BuildingType.STORAGE))
					{
						return this.buildMatDevRoot.children[1];
					}
					break;
					
				case DevType.DEFENSE:
				
					if (bType.Equals(BuildingType.FACTORY))
					{
						return this.defenseDevRoot.children[0];	
					}
					else if (bType.Equals(BuildingType.STORAGE))
					{
						return this.defenseDevRoot.children[1];
					}
					break;
					
				default:
					break;
			}
			return null;
		}
		
		/// <summary>
		/// Every public method dereferences GetBuilding's result directly, so a pair that resolves
		/// to null throws NullReferenceException.
		/// </summary>
		public int GetDevelopmentStage(DevType dType, BuildingType bType)
		{
			Node n = GetBuilding(dType, bType);
			return n.DevStage;
		}
		
		/// <summary>
		/// The four trees share no nodes, so setting the POPULATION FACTORY bonus leaves SHIP_MAT
		/// FACTORY at its own value.
		/// </summary>
		public void SetDevelopmentBonus(DevType dType, BuildingType bType, float bonus)
		{
			Node n = GetBuilding(dType, bType);
			n.DevBonus = bonus;
		}
		
		public float GetDevelopmentBonus(DevType dType, BuildingType bType)
		{
			Node n = GetBuilding(dType, bType);
			return n.DevBonus;
		}
		
		public void SetDevelopmentCost(DevType dType, BuildingType bType, PlanetResources cost)
		{
			Node n = GetBuilding(dType, bType);
			n.DevCost = cost;
		}
		
		/// <summary>
		/// Returns whatever SetDevelopmentCost last stored; until then it is the field's default
		/// value.
		/// </summary>
		public PlanetResources GetDevelopmentCost(DevType dType, BuildingType bType)
		{
			Node n = GetBuilding(dType, bType);
			return n.DevCost;
		}
		
		public void SetDevelopmentCap(DevType dType, BuildingType bType, int cap)
		{
			Node n = GetBuilding(dType, bType);
			n.DevCap = cap;
		}
		
		public int GetDevelopmentCap(DevType dType, BuildingType bType)
		{
			Node n = GetBuilding(dType, bType);
			return n.DevCap;
		}
		
		/// <summary>
		/// Adds one to the stage without comparing it to DevCap or DevCost, so a stage of 4 with a
		/// cap of 4 becomes 5.
		/// </summary>
		public void Develop(DevType dType, BuildingType bType)
		{
			Node n = GetBuilding(dType, bType);
			n.DevStage = n.DevStage + 1;
		}
	}
}
