/*
 * Seeds the models with a fixed test setup: it switches to the loading screen, loads vehicle
 * definitions from the CarData text resource into the vehicle model, gives the player vehicle 1
 * with full fuel and level 3 engine, brakes and tires, adds three levels and credits 2000 coins.
 * ConvertNode turns each vehicle XML node into a VehicleVo by writing the node's outer XML to a
 * memory stream and deserializing it with a cached XmlSerializer. Each vehicle's upgrade list is
 * then copied into its map keyed by upgrade type.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Tests.Level.Scripts
{
	public class InitTestLevelCommand : EventCommand
	{
		[Inject]
		public IGameModel gameModel { get; set; }

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public ISceneModel sceneModel { get; set; }

		[Inject]
		public ILevelModel levelModel { get; set; }


		public override void Execute()
		{
			dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

			playerModel.LastLevelIndex = 1;

			TextAsset textAsset = Resources.Load("Data/CarData") as TextAsset;
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, external resources such as DTDs referenced by the data are not
			// fetched while parsing.
			xmlDocument.XmlResolver = null;

			if(textAsset != null)
			{
				xmlDocument.LoadXml(textAsset.text);
			}
			
			// Index 1 skips the first top-level node (such as an XML declaration), so the data
			// must begin with one node before the root element whose children are the vehicles.
			XmlNodeList collection = xmlDocument.ChildNodes[1].ChildNodes;
			for (int i = 0; i < collection.Count; i++)
			{
				XmlNode node = collection.Item(i);
				VehicleVo vo = ConvertNode<VehicleVo>(node, "Vehicle");

				foreach (UpgradeVo upgrade in vo.UpdrageList)
				{
					// Dictionary.Add throws if two upgrades of one vehicle share a type.
					vo.UpdrageMap.Add(upgrade.Type, upgrade);
				}

				vehicleModel.AddVehicle(vo);
			}

			int vehicleId = 1;
			playerModel.AddVehicle(new VehicleStateVo(vehicleId));
			playerModel.GetVehicleById(vehicleId).FuelPercent = 100;
			playerModel.GetVehicleById(vehicleId).Updrages[UpgradeType.Engine] = 3;
			playerModel.GetVehicleById(vehicleId).Updrages[UpgradeType.Brakes] = 3;
			playerModel.GetVehicleById(vehicleId).Updrages[UpgradeType.Tires] = 3;
			
			// With vehicleId 1 this runs zero times; for id n the vehicle model would be advanced
			// n - 1 times.
			for (int i = 1; i < vehicleId; i++)
			{
				vehicleModel.NextVehicle();
			}

			playerModel.Settings.ControlTypeSelected = true;

			for(int i = 0; i < 3; i++)
			{
				// For i = 0, 1, 2 this gives levels with Id 1, 2, 3 and bundle names "1", "2",
				// "3".
				levelModel.LevelList.Add(new LevelVo{Id = i + 1, Bundle = (i + 1).ToString(), GoodTime = 1000, BestTime = 2000});
			}
			levelModel.CurrentLevelIndex = 1;

			playerModel.CashIn(2000);
		}

		/// <summary>
		/// Keyed by the type name joined with the root name, so one type read under two root names
		/// gets two serializers.
		/// </summary>
		private static readonly Dictionary<string, XmlSerializer> Serializers = new Dictionary<string, XmlSerializer>();

		/// <summary>
		/// Deserializes one XML node as T, treating the element named rootName as the document
		/// root; the result is null if it cannot be cast to T.
		/// </summary>
		private static T ConvertNode<T>(XmlNode node, string rootName) where T : class
		{
			MemoryStream stm = new MemoryStream();

			StreamWriter stw = new StreamWriter(stm);
			stw.Write(node.OuterXml);
			stw.Flush();

			// The writer left the stream at its end, so it is rewound for the serializer to read
			// from the first byte.
			stm.Position = 0;

			// The root attribute lets a "Vehicle" element be read as T whatever root name T
			// declares for itself.
			XmlRootAttribute root = new XmlRootAttribute { ElementName = rootName, IsNullable = true };

			// A serializer built with a root attribute is not cached by the framework, so it is
			// kept here and built once per type and root name.
			XmlSerializer ser;
			if (!Serializers.TryGetValue(typeof(T) + rootName, out ser))
			{
				ser = new XmlSerializer(typeof(T), root);
				Serializers[typeof(T) + rootName] = ser;
			}
			return ser.Deserialize(stm) as T;
		}
	}
}
