{
  "skillActions": [
    {
      "skillTriggerTime": "Start",
      "actionType": "Rainbow"
    }
  ],
  "blackboard": {
    "blackboardFields": []
  }
}
