{
  "skillActions": [
    {
      "skillTriggerTime": "Start",
      "actionType": "Focus",
      "buffArgs": {
        "id": 4,
        "duration": {
          "valueType": "BlackboardField",
          "value": "duration"
        },
        "buffAttrs": [
          {
            "buffAttrType": "AttackPower",
            "value": {
              "valueType": "BlackboardField",
              "value": "rate"
            }
          }
        ]
      }
    }
  ],
  "blackboard": {
    "blackboardFields": [
      {
        "name": "duration",
        "fieldType": "Float",
        "floatValue": 3.0
      },
      {
        "name": "rate",
        "fieldType": "Float",
        "floatValue": 0.1
      }
    ]
  }
}
