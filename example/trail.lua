trail:setTrailColor({r = 1, g = 0.5, b = 0, a = 1}, {r = 1, g = 0, b = 0, a = 0})
local s, e = trail.startColor, trail.endColor
print("start", s.r, s.g, s.b, s.a)
print("end", e.r, e.g, e.b, e.a)
